/*
 * Passes dropped items and drinks straight on to the game manager, and lets a raw egg dropped on
 * the table be poured into the omelette bowl. Pouring hands the bowl a non-movable copy, while the
 * original egg is marked used and deactivated.
 */
using UnityEngine;

public class TableManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;


    [Header("Scripts")]
    public Omllet omllet;

    //========================== FUNCITONS ============================

    public void itemDroped(GameObject item)
    {
        gameManager.itemDroped(item);
    }

    public void dropDrinks(GameObject coffeeOrJuice)
    {
        gameManager.itemDroped(coffeeOrJuice);
    }

    public void checkIfItemCollideWithTableItem(GameObject item)
    {

        //if egg touch with table

        if (item.GetComponent<Egg>() != null)
        {
            if (!item.GetComponent<Egg>().isBoiledEgg)
            {
                if (omllet.isAvailabe && omllet.isTriggerWithOtherItem)
                {
                    item.GetComponent<Egg>().isUsed = true;
                    GameObject clone = Instantiate(item, item.transform.position, Quaternion.identity);
                    clone.GetComponent<Egg>().isMovalbe = false;
                    item.SetActive(false);
                    omllet.eggPouring(clone);
                    return;

                }
            }
        }
        // Reached for non-eggs, boiled eggs, or when the bowl is unavailable or not triggered.
        gameManager.bakeryItemsTriggerCounter = 2;
    }



} // class
