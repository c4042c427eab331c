/*
 * Counts the level's seconds down on clockText and calls uiManager.timeEndOfLevel when they run
 * out. It also sells a one-time power-up that stops the clock. A dialogue states the price and
 * sets okStatus to 1 when the saved coins cover it, or to 2 when they don't. The OK button then
 * either stops the clock and charges, or opens the shop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    [Header("Managers")]
    public UiManager uiManager;
    [Header("UI Stuff")]
    public Text clockText;
    public Text priceText;
    [Header("Variables")]
    public int time;
    public Coroutine timeCoroutine;
    public bool isTimeRunning;
    /// <summary>
    /// 1 means the player can buy, or Not Now was pressed, and 2 means too few coins. It also
    /// decides whether popOutDialogue hides the parent.
    /// </summary>
    public int okStatus;
    public int priceOfItem;
    /// <summary>
    /// Once true, stopTimeButtonPressed does nothing, so the power-up can be bought once per Timer.
    /// </summary>
    bool isPurchsedPowerUp = false;
    public GameObject unlockItemDialogue;
    public GameObject[] unlockDialoguePositions;

    public void runClock(int time)
    {
        // The handle is kept so that stopTime can end this coroutine.
        timeCoroutine=  StartCoroutine(tikkingClock(time));
    }

    public void stopTime()
    {
        if (isTimeRunning)
        {
            isTimeRunning = false;
            StopCoroutine(timeCoroutine);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Shows the value, decrements, waits one second, and ends once the value reaches 0. Starting
    /// at 3, the label reads 3, 2, 1 and timeEndOfLevel is called 3 s later, so 0 is never shown. A
    /// start of 0 or less shows that value once and ends after one second.
    /// </summary>
    IEnumerator tikkingClock(int time)
    {
        isTimeRunning = true;
        while (true)
        {
            clockText.text = time.ToString();
            time--;
            yield return new WaitForSeconds(1);
            if(time <= 0)
            {
                isTimeRunning = false;
                break;
            }
        }
        uiManager.timeEndOfLevel();
    }

    public void stopTimeButtonPressed(int price)
    {
        if (!isPurchsedPowerUp)
        {
            priceOfItem = price;
            popInDialogueOfUnlockItem(price);
        }
    }

    public void popInDialogueOfUnlockItem(int priceOfItem)
    {
        SoundManager.instance.popDownDialogueSound(GameConstants.Volume);
        int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        // Affordability is checked against the saved total in PlayerPrefs, not the session
        // counter.
        if(priceOfItem <= totalCoins)
        {
            priceText.text = "You can buy this power up with <color=blue>" + priceOfItem + "</color> coins. Do you want to buy this?";
            okStatus = 1;
        }
        else
        {
            priceText.text = "You can buy this power up with <color=blue>" + priceOfItem + "</color> coins. You don't have enough coins, do you want to get coins?";
            okStatus = 2;
        }
        unlockItemDialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.moveY(unlockItemDialogue, unlockDialoguePositions[0].transform.position.y, 0.3f).setOnComplete(()=> 
                                                                                                                {
                                                                                                                    Time.timeScale = 0;
                                                                                                                });
    }

    public void clickOnOkButton()
    {
        // The coins are read again, and the price is charged only if the clock is still running,
        // so OK after time is out neither charges nor stops anything.
        if (okStatus == 1)
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            if(totalCoins >= priceOfItem)
            {
                if (isTimeRunning)
                {
                    stopTime();
                    uiManager.subtractCoins(priceOfItem);
                    isPurchsedPowerUp = true;
                }
            }
        }
        else if(okStatus == 2)
        {
            // With too few coins, OK opens the shop instead.
            uiManager.gameManager.unlockingItemManager.showShop();
        }
        popOutDialogue();
    }

    public void popOutDialogue()
    {
        Time.timeScale = 1;
        LeanTween.moveY(unlockItemDialogue, unlockDialoguePositions[1].transform.position.y, 0.3f).setOnComplete(()=> 
                                                                                                                {
                                                                                                                    // The parent container is hidden only when okStatus
                                                                                                                    // is 1, so after the shop path it stays active.
                                                                                                                    if(okStatus == 1)
                                                                                                                    {
                                                                                                                        unlockItemDialogue.transform.parent.gameObject.SetActive(false);
                                                                                                                    }
                                                                                                                });
    }

    public void clickOnNotNowButton()
    {
        // Setting status 1 makes popOutDialogue hide the parent after the slide, without buying.
        okStatus = 1;
        popOutDialogue();
    }
}
