/*
 * Passes customer-served, UI-refresh, coin-reward and ActivePirates calls straight to the assigned
 * GameManager without adding any logic, so gameManager must be set before any call.
 */
using UnityEngine;

public class CoinsAnimationManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;

    [Header("Scripts")]
    public CoinsAnimation[] coinsAnimation;

    public void customerServedSendNextIfAvailable(int customerNumber)
    {
        gameManager.customerServedSendNextIfAvailable(customerNumber);
    }

    public void updateUI()
    {
        gameManager.updateUI();
    }

    public void addCoins(int customerReward)
    {
        gameManager.addCoins(customerReward);
    }
    public void ActivePirates(GameObject coins, int number)
    {
        gameManager.ActivePirates(coins, number);
    }
}
