/*
 * Shows the end-of-level result dialogue and handles its buttons. levelCompleted or levelFailed
 * fills in the texts, saves progress to PlayerPrefs and slides the dialogue in. When the slide
 * ends, two coroutines roll the coin and score counters; the score one then may show an ad and
 * freezes time seven seconds later. Each button resets the time scale before loading scene 0. A
 * rewarded-video event, subscribed for this object's lifetime, either grants 20 coins or, after
 * the skip button, unlocks the next level and leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameComplete : MonoBehaviour {

    //------------------Managers-----------------
    [Header("Managers")]
    public GameManager gameManager;

    //-------------Particles------------------

    [Header("Particles")]
    public ParticleSystem starsParticles;


    //--------------GameObjects--------------
    [Header("GameObjects")]
    public GameObject levelCompleteDialogue;
    public GameObject levelFailDialogue;
    public GameObject newPosition;
    public GameObject[] blinkingStars;
    public GameObject WatchVedioButton;
    //-------------UI Stuff --------------------
    [Header("UI Stuff")]
    public Sprite[] star;
    public Image[] starImages;
    public Text[] levelText;
    /// <summary>
    /// Each of these arrays is used with two entries: index 0 on the complete dialogue and index 1
    /// on the fail dialogue. The counting coroutines write to both.
    /// </summary>
    public Text[] totalCoinsText, scoreText, customersText;
    //--------------Other Variables--------------
    [Header("Other Variables")]
    public int isLevelFailed;

    void Start()
    {
        // Paired with the removal in OnDestroy, so a video that completes after this object is
        // gone does not call into it.
        ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;
    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
    }

    //----------------Level Completed-------------
    public void levelCompleted(int stars)
    {
        SoundManager.instance.stopMusic();
        SoundManager.instance.levelCompleteSound(GameConstants.Volume);
        levelText[0].text = "Level " + gameManager.levelNumber;
        customersText[0].text = gameManager.serveCustomers + "/" + gameManager.totalCustomersOfLevel;
        // The key is levelStar followed by the level number; for example, level 4 stores its stars
        // under levelStar + "4". Completing the level again overwrites the earlier count.
        PlayerPrefs.SetInt(GameConstants.levelStar + gameManager.levelNumber, stars);
        customersText[0].text = gameManager.serveCustomers + "/"+gameManager.totalCustomersOfLevel;
        levelCompleteDialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.moveY(levelCompleteDialogue, newPosition.transform.position.y, 0.3f).setOnComplete(() =>
        {
            // stars must not exceed the length of starImages or star. With 2 stars, only the first
            // two images get their sprite and animation.
            for (int i = 0; i < stars; i++)
            {
                starImages[i].sprite = star[i];
                starImages[i].GetComponent<Animation>().Play();
            }
            StartCoroutine(countTotalCoins());
            StartCoroutine(countTotalScore());
           
            starsParticles.gameObject.SetActive(true);
        });
        LeanTween.alpha(blinkingStars[0].GetComponent<RectTransform>(), 1f, 0.3f).setLoopPingPong();
        ConsoliGSSUtills.logScreen("Level "+ gameManager.levelNumber + " Completed");

        // Clears the failure streak, so a later failure must happen twice in a row before the
        // watch-video button shows.
        PlayerPrefs.SetInt("LevelFailedConsegtive", 0);
    }

    //---------------Level Failed ---------------
    public void levelFailed()
    {
        SoundManager.instance.stopMusic();
        SoundManager.instance.levelFailSound(GameConstants.Volume);
        levelText[1].text = "Level " + gameManager.levelNumber;
        customersText[1].text = gameManager.serveCustomers + "/" + gameManager.totalCustomersOfLevel;
        // Rewrites the stored star count with its own value (0 if none), which leaves any earlier
        // rating untouched.
        PlayerPrefs.SetInt(GameConstants.levelStar + gameManager.levelNumber, PlayerPrefs.GetInt(GameConstants.levelStar + gameManager.levelNumber, 0));
        customersText[1].text = gameManager.serveCustomers + "/" + gameManager.totalCustomersOfLevel;
        levelFailDialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.moveY(levelFailDialogue, newPosition.transform.position.y, 0.3f).setOnComplete(() =>
        {
            StartCoroutine(countTotalCoins());
            StartCoroutine(countTotalScore());
        });
        int LevelFailedConsegtive = PlayerPrefs.GetInt("LevelFailedConsegtive", 0);
        // The button appears only when the previous result was also a failure. A first failure
        // finds 0, hides the button and stores 1; a second failure in a row finds 1 and shows it.
        if(LevelFailedConsegtive == 1)
        {
            WatchVedioButton.SetActive(true);
        }
        else
        {
            WatchVedioButton.SetActive(false);
        }
        LevelFailedConsegtive = 1;
        PlayerPrefs.SetInt("LevelFailedConsegtive", LevelFailedConsegtive);
        LeanTween.alpha(blinkingStars[1].GetComponent<RectTransform>(), 1f, 0.3f).setLoopPingPong();
        ConsoliGSSUtills.logScreen("Level " + gameManager.levelNumber + " failed");
    }
    //---------------Counting Coins-----------

    IEnumerator countTotalCoins()
    {
        int coins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        Debug.Log("Total Coins" + coins);
        // The counter falls from 1 by 0.05 per tick. So about 20 random values are shown, about
        // 0.05 s apart, before the real total is written.
        float counter = 1;

        while (true)
        {
            SoundManager.instance.coinsCountSound(0.5f);
            // Random.Range with int arguments excludes the upper bound, so the values run from 0
            // to coins minus 1, or are 0 when coins is 0.
            int randomNumber = UnityEngine.Random.Range(0, coins);
            totalCoinsText[0].text = randomNumber + "";
            totalCoinsText[1].text = randomNumber + "";
            counter -= 0.05f;
            if (counter <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.05f);
        }
        totalCoinsText[0].text = coins + "";
        totalCoinsText[1].text = coins + "";
    }
    //------------Counting Score----------

    IEnumerator countTotalScore()
    {
        int score = PlayerPrefs.GetInt(GameConstants.totalScore, 0);
        Debug.Log("Total Score" + score);
        float counter = 1;
        // With no score, the rolling is skipped and 0 is written at once.
        if (score > 0)
        {
            while (true)
            {
                SoundManager.instance.coinsCountSound(0.3f);
                int randomNumber = UnityEngine.Random.Range(0, score);
                scoreText[0].text = randomNumber + "";
                scoreText[1].text = randomNumber + "";
                counter -= 0.05f;
                if (counter <= 0)
                {
                    break;
                }
                yield return new WaitForSeconds(0.05f);
            }
        }
        
        scoreText[0].text = score + "";
        scoreText[1].text = score + "";
        // This runs only after the score counter settles, so the ad and the freeze come after the
        // totals are shown.
        callAd();
        StartCoroutine(stopGame(7));
    }

    //--------Rating Dialogue---------
    public bool callRatingDialogue()
    {
        // The stored counter cycles 0, 1, 2. On seeing 2 the rate dialogue opens and 1 is stored,
        // so successive calls go: skip, skip, show, skip, show, and so on.
        int number = PlayerPrefs.GetInt(GameConstants.dialogueCounter, 0);
        if (number == 2)
        {
            gameManager.callRateDialogue();
            number = 0;
            number++;
            PlayerPrefs.SetInt(GameConstants.dialogueCounter, number);
            return true;
        }
        else
        {
            number++;
            PlayerPrefs.SetInt(GameConstants.dialogueCounter, number);
            return false;
        }
    }

    //--------------Stop Game-------------

    IEnumerator stopGame(int wait)
    {
        // WaitForSeconds uses scaled time, so the 7 s count runs while timeScale is still 1. After
        // it, the game stays paused until a button resets timeScale.
        yield return new WaitForSeconds(wait);
        Time.timeScale = 0;
    }

    //-----------Call Ad------
    public void callAd()
    {
        // Same cycle as the rating counter: the ad shows on the third call and then on every
        // second call after that.
        int NumberOfGameCounter = PlayerPrefs.GetInt(GameConstants.adsCounter, 0);
        if (NumberOfGameCounter == 2)
        {
            ConsoliGSSUtills.showAd(2);
            NumberOfGameCounter = 0;
        }
        NumberOfGameCounter++;
        PlayerPrefs.SetInt(GameConstants.adsCounter, NumberOfGameCounter);
    }
    //----------Click On Replay------
    public void clickOnReplay()
    {
        commonThings("Replay Button Clicked From Game Complete");
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
        SceneManager.LoadScene(0);
    }
    public void clickOnHome()
    {
        commonThings("Home Button Clicked From Game Complete");
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);
        ConsoliGSSUtills.showAd(1);
        SceneManager.LoadScene(0);
    }
    //-------Next------
    public void clickOnNext()
    {
        commonThings("Next Button Clicked From Game Complete");
        // For level 25 no next-level unlock key is written, but the scroll value and the
        // level-screen flag are still set.
        if (gameManager.levelNumber != 25)
        {
            // The parentheses make the addition numeric: from level 3 the key is levelNumber +
            // "4", not "31".
            PlayerPrefs.SetInt(GameConstants.levelNumber + (gameManager.levelNumber + 1), 1);
        }
        PlayerPrefs.SetInt(GameConstants.scrolValueConstant, gameManager.levelNumber + 1);
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
        SceneManager.LoadScene(0);
    }

    //-------------Click On Watch Button Vedio----------

    public void clickOnWatch()
    {
        // Tags the request so that giveRewardOnVideo on this screen acts on the reward that
        // follows.
        GameConstants.checkForWatchVideo = "GameComplete";
        SoundManager.instance.buttonSound(GameConstants.Volume);
        ConsoliGSSUtills.showRewardedVideo();
    }

    //-------Skip button for next Level---------

    public void calickOnSkipLevelWatchVedio()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        // Only arms the skip. The next level is unlocked in giveRewardOnVideo once the video
        // completes, so this is expected to run before clickOnWatch.
        isLevelFailed = 1;
    }
    //----------Common Thing of UI------
    public void commonThings(string text)
    {
        // Undoes the freeze set by stopGame. Time.timeScale persists across scene loads, so
        // without this the next scene would start with time stopped.
        Time.timeScale = 1;
        SoundManager.instance.buttonSound(GameConstants.Volume);
    }

    //------------Gvie Rewards on Video watched--

    public void giveRewardOnVideo()
    {
        Debug.Log("In Game Complete giveRewardOnVideo");
        if (GameConstants.checkForWatchVideo == "GameComplete")
        {
            Debug.Log("In Game Complete Watch Video");
            if (isLevelFailed == 0)
            {
                // Adds 20 to the saved total and shows it on both dialogues; for example, 150
                // becomes 170.
                int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
                totalCoins += 20;
                totalCoinsText[0].text = totalCoins + "";
                totalCoinsText[1].text = totalCoins + "";

                SoundManager.instance.coinsCountSound(GameConstants.Volume);
                Debug.Log(totalCoins + " are total coins");
                PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
            }
            else
            {
                // Sets the same unlock and level-screen keys as clickOnNext, then restores time
                // and loads scene 0.
                PlayerPrefs.SetInt(GameConstants.levelNumber + (gameManager.levelNumber + 1), 1);
                PlayerPrefs.SetInt(GameConstants.scrolValueConstant, gameManager.levelNumber + 1);
                PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
                Time.timeScale = 1;
                SceneManager.LoadScene(0);
            }
        }
    }
}
