/*
 * Connects the game manager to the HUD widgets. Coin, score, clock and customer-count calls are
 * forwarded to their components, and events coming from those widgets are forwarded back to the
 * game manager. The target screen fills in the level figures, slides in and then freezes time. The
 * play button unfreezes time, slides the screen out and only then starts the game.
 */
using UnityEngine.UI;
using UnityEngine;

public class UiManager : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    [Header("GameObjects")]
    public GameObject targetScreen;
    /// <summary>
    /// Index 0 is the y position the target screen slides to when shown, and index 1 is the
    /// position it slides to when hidden.
    /// </summary>
    public GameObject[] targetScreenPositions;
    [Header("UI Stuff")]
    public Text levelTextNumber;
    public Text totalCustomerText;
    public Text targetCustomerText;
    public Text totalTimeText;
    public Coins coins;
    public Score score;
    public Timer clock;
    public CustomerUI customerUI;

    //====================== FUNCTION ================================

    public void addCoins(int coinsForAdd)
    {
        coins.addCoins(coinsForAdd);
    }

    public void subtractCoins(int coinsForSubtract)
    {
        coins.subtractCoins(coinsForSubtract);
    }

    public void addScore()
    {
        int number = Random.Range(3, 5);
        score.addScore(number);//it add number in range 3 to 4
    }

    public void startClock(int time)
    {
        clock.runClock(time);
    }

    public void setTotalCustomers(int customers)
    {
        customerUI.setTotalcustomers(customers);
    }

    public void timeEndOfLevel()
    {
        gameManager.timeUpOfLevel();
    }

    public void updateUI()
    {
        gameManager.updateUI();
    }

    public void stopTime()
    {
        clock.stopTime();
    }

    public void updateCustomerCounter()
    {
        customerUI.updateCustomer();
    }

    public void customerServedSendNextIfAvailable(int customerNumber)
    {
        gameManager.customerServedSendNextIfAvailable(customerNumber);
    }

    public int getEarnedCoins()
    {
        return coins.earnedCoins;
    }

    public void showTargetScreen()
    {
        levelTextNumber.text = gameManager.levelNumber.ToString();
        totalCustomerText.text = gameManager.totalCustomersOfLevel.ToString();
        targetCustomerText.text = gameManager.targetCustomers.ToString();
        // The time is shown with a unit suffix, for example 90 becomes "90 Seconds".
        totalTimeText.text = gameManager.totalLevelTime + " Seconds";
        SoundManager.instance.popDownDialogueSound(GameConstants.Volume);
        targetScreen.transform.parent.gameObject.SetActive(true);
        // The slide takes 0.3 seconds to reach targetScreenPositions[0]. Time.timeScale is set to
        // 0 only once the tween completes, and it stays 0 until clickOnPlayButton runs.
        LeanTween.moveY(targetScreen, targetScreenPositions[0].transform.position.y, 0.3f).setOnComplete(() =>
        {
            // after moving done do these function

            Time.timeScale = 0;
        });
    }
    public void clickOnPlayButton()
    {
        // Time is unfrozen before the slide-out tween is started.
        Time.timeScale = 1;

        SoundManager.instance.buttonSound(GameConstants.Volume);
        SoundManager.instance.popUpDialogueSound(GameConstants.Volume);
        LeanTween.moveY(targetScreen, targetScreenPositions[1].transform.position.y, 0.3f).setOnComplete(() =>
        {
            // after moving done do these function

            targetScreen.transform.parent.gameObject.SetActive(false);
            // startGame runs only after the panel has finished sliding out and its parent has been
            // deactivated.
            gameManager.startGame();


        });
    }


    public int totalCustomers()
    {
        return gameManager.totalCustomersOfLevel;
    }


} // class
