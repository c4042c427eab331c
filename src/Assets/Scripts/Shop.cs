using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// handle shop and in app purchasing
/// </summary>
public class Shop : MonoBehaviour, IGSSInAppPurchases
{
    /// <summary>
    /// Manager
    /// </summary>
    [Header("Manager")]
    public GameManager gameManager;

    /// <summary>
    /// GameObject
    /// </summary>
    [Header("GameObject")]
    public GameObject unlockEverythingButton;
    public GameObject removeAdsButton;

    /// <summary>
    /// UI Stuff
    /// </summary>
    [Header("UI Stuff")]
    public Text coinsText;


    void Start()
    {
        // Subscribed here and removed in OnDestroy, so a finished video never calls into a
        // destroyed shop.
        ConsoliAds.onRewardedVideoAdCompletedEvent += rewardOnRewardedVideo;
        
        //when shoowing the coin of player his check and shows the acurate amount
        int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = coins.ToString();
        //player had key or not if player have key then make dark is button
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 0)
        {
            unlockEverythingButton.GetComponent<Image>().color = UnityEngine.Color.white;
            unlockEverythingButton.transform.GetChild(0).GetComponent<Image>().color = UnityEngine.Color.white;
        }
        else
        {
            // A purchased unlock stays grey and unclickable. Disabling the Button component stops
            // clicks while the object stays visible.
            unlockEverythingButton.GetComponent<Image>().color = UnityEngine.Color.gray;
            unlockEverythingButton.transform.GetChild(0).GetComponent<Image>().color = UnityEngine.Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;
        }
        //player had key or not if player have key then make dark is button
        if (PlayerPrefs.GetInt(GameConstants.isRemoveAds, 0) == 0)
        {
            removeAdsButton.GetComponent<Image>().color = UnityEngine.Color.white;
            removeAdsButton.transform.GetChild(0).GetComponent<Image>().color = UnityEngine.Color.white;
        }
        else
        {
            removeAdsButton.GetComponent<Image>().color = UnityEngine.Color.gray;
            removeAdsButton.transform.GetChild(0).GetComponent<Image>().color = UnityEngine.Color.gray;
            // Same rule for remove ads: the saved flag 1 means bought, so the button is greyed out
            // and disabled.
            removeAdsButton.GetComponent<Button>().enabled = false;
        }
    }
    private void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= rewardOnRewardedVideo;
    }

    /// <summary>
    /// when clicked on unlock all button
    /// </summary>
    public void clickonUnlockAllButton()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);

        //log event
        ConsoliGSSUtills.logScreen("Unlock Everything button Clicked");

        // Passes this shop as the callback target, so the result comes back through
        // PurchaseSuccessful or PurchaseCanceled.
        PELDERIXInAppPurchases.PurchaseItem(GameConstants.unlockEverythingKey, this);
    }

    /// <summary>
    /// when clicked on remove Ads button
    /// </summary>
    public void clickOnRemoveAdsButton()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);

        //log event
        ConsoliGSSUtills.logScreen("Remove Ads button Clicked");

        PELDERIXInAppPurchases.PurchaseItem(GameConstants.removeAdsKey, this);
    }

    /// <summary>
    /// when clicked on Free Coins button
    /// </summary>
    public void clickOnGetFreeCoins()
    {
        // Marks the shop as the source of this video. rewardOnRewardedVideo pays only while this
        // marker is set, so videos started elsewhere earn nothing here.
        GameConstants.checkForWatchVideo = GameConstants.checkForShop;
        SoundManager.instance.buttonSound(GameConstants.Volume);
        //log event
        ConsoliGSSUtills.logScreen("Watch Video button Clicked");

        Debug.Log("Reward Given after watch Video");

      

        ConsoliGSSUtills.showRewardedVideo();
        

      
    }

    public void rewardOnRewardedVideo()
    {
        Debug.Log("rewardOnRewardedVideo reward Given ");
        // The completion event is shared, so the check decides whether this reward belongs to the
        // shop.
        if (GameConstants.checkForWatchVideo == GameConstants.checkForShop)
        {
            // when player his rewarded on shop then give him 20 coins
            int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            // Reads the saved total fresh and adds 20. For example, 130 saved becomes 150, shown
            // and saved.
            coins = coins + 20;
            coinsText.text = coins.ToString();
            SoundManager.instance.coinsCountSound(GameConstants.Volume);
            PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
            Debug.Log("Reward Given " + coins);

            
        }
    }


    /// <summary>
    /// increase coins and save it
    /// </summary>
    /// <param name="coins"></param>
    public void addCoins(int coins)
    {
        int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        totalCoins = totalCoins + coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
        // The total is saved before the count-up starts, so the saved value is final even if the
        // animation never finishes.
        StartCoroutine(countCoins(totalCoins));

    }

    public void showCoins()
    {
        int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = coins.ToString();
    }

    //effect when coins counts up
    IEnumerator countCoins(int coins)
    {
        // Ticks every 0.1 s for about 2 s, showing random values below the target. Random.Range
        // with ints excludes the max, and a target of 0 always shows 0.
        float time = 2.0f;
        while (true)
        {
            int randomCoins = Random.Range(0, coins);
            coinsText.text = randomCoins.ToString();
            SoundManager.instance.coinsCountSound(GameConstants.Volume);
            time = time - 0.1f;
            yield return new WaitForSeconds(0.1f);
            if (time <= 0)
            {
                break;
            }
        }
        // The loop shows only random values; this line puts the real total back.
        coinsText.text = coins.ToString();
    }

    /// <summary>
    /// when purchase successful
    /// </summary>
    /// <param name="sku"></param>
    public void PurchaseSuccessful(string sku)
    {
        // Any sku other than the two known keys is ignored.
        if (sku.Equals(GameConstants.unlockEverythingKey))
        {
            PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);

            //log event
            ConsoliGSSUtills.logScreen("Everything Unlocked");

            // when player has purchased the product then disable its button and product it self and color product darker
            unlockEverythingButton.GetComponent<Image>().color = UnityEngine.Color.gray;
            unlockEverythingButton.transform.GetChild(0).GetComponent<Image>().color = UnityEngine.Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;
            // The shop can run without a GameManager. Items are then unlocked only through the
            // saved flag.
            if (gameManager != null)
            {
                gameManager.unlockAllItems();
            }

        }
        else if (sku.Equals(GameConstants.removeAdsKey))
        {
            PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);

            // when player has purchased the product then disable its button and product it self and color product darker
            removeAdsButton.transform.GetChild(0).GetComponent<Image>().color = UnityEngine.Color.gray;
            removeAdsButton.GetComponent<Image>().color = UnityEngine.Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
            //log event
            ConsoliGSSUtills.logScreen("Ads Removed");
            ConsoliGSSUtills.removeAds();
        }
    }

    /// <summary>
    /// Nothing is saved or changed before success, so a cancel has nothing to undo.
    /// </summary>
    public void PurchaseCanceled(string sku)
    {

    }


    public void clickOnRestore()
    {
        ConsoliGSSUtills.logScreen("Click On Restore Button");
        PELDERIXInAppPurchases.restorePurchases(this);
    }

 
}
