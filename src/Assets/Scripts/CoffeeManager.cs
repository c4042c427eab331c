/*
 * Starts the fill routine on each Coffee whose isLocked flag is false; locked ones are skipped and
 * get no later retry from here.
 */
using UnityEngine;

public class CoffeeManager : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    [Header("Scripts")]
    public Coffee[] coffee;
    
    public void startPouringCoffee()
    {
         for(int i=0;i<coffee.Length;i++)
         {
            if(!coffee[i].isLocked)
            {
                coffee[i].startFillingDrinks();
            }
         }
    }

}
