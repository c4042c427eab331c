/*
 * A level button on the level-select screen. playAnimations reads PlayerPrefs to style the button
 * as locked, completed or the newest unlocked level, and wires up the click. selectLevel writes
 * this level's settings to PlayerPrefs and loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour {

    //----------Managers------
    [Header("Managers")]
    public LevelManager levelManager;
    //--------------GameObjects--------------
    [Header("GameObjects")]
    public GameObject starParent;
    public GameObject glow, text;
    //------------Variables--------------
    [Header("Variables")]
    public int levelNumber;
    public int levelTime, stars, totalCustomers, targetCustomers;
    public int numberForGiveData;
    public float valueOfScroll;
    public int numberOfItemsToUnlockByThisLevel;
    public int[] indexesOfUnlockingItem;
    //-------------UI Stuff-------------
    [Header("UI Stuff")]
    public Sprite[] star;
    public Image[] starsImage;
    public Sprite completeLevelSprite;
    public Sprite unlockLevelSprite;

    void Start () {
    }
    //----------PlayAnimations-------
	public void playAnimations()
    {
        // Level 1 is always marked unlocked, whatever this button's number is.
        PlayerPrefs.SetInt(GameConstants.levelNumber + 1, 1);
        // Keys are the prefix plus the number; for example, level 3 reads levelNumber + "3". A
        // value of 1 means unlocked.
        if (PlayerPrefs.GetInt(GameConstants.levelNumber + levelNumber, 0) == 1)
        {
            text.SetActive(true);
            int numberOfStar = PlayerPrefs.GetInt(GameConstants.levelStar + levelNumber, 0);
            starParent.SetActive(true);
            // The stored star count must not exceed the lengths of starsImage and star.
            for(int i = 0; i < numberOfStar; i++)
            {
                starsImage[i].sprite = star[i];
            }
            // An unlocked level with no unlocked successor is the newest playable one. It glows,
            // plays the scale animation and asks the level manager to move the truck to
            // valueOfScroll.
            if(PlayerPrefs.GetInt(GameConstants.levelNumber + (levelNumber + 1), 0) != 1)
            {
                glow.SetActive(true);
                Animation levelAnimation = GetComponent<Animation>();
                string animName = levelAnimation["Scale Animations"].name;
                levelAnimation.Play(animName);
                text.GetComponent<Text>().color = Color.white;
                text.GetComponent<Outline>().effectColor = Color.black;
                GetComponent<Image>().sprite = unlockLevelSprite;
                levelManager.runTruckAnimation(levelNumber, valueOfScroll);
            }
            else
            {
                glow.SetActive(false);
                Animation levelAnimation = GetComponent<Animation>();
                string animName = levelAnimation["Tube Animation"].name;
                levelAnimation.Play(animName);
                text.GetComponent<Text>().color = Color.blue;
                text.GetComponent<Outline>().effectColor = Color.white;
                GetComponent<Image>().sprite = completeLevelSprite;
            }
            GetComponent<Button>().enabled = true;
        }
        else
        {
            // Locked levels do not touch Button.enabled; only unlocked ones enable it.
            text.SetActive(true);
            text.GetComponent<Text>().color = Color.gray;
            glow.SetActive(false);
            starParent.SetActive(false);
        }
        text.GetComponent<Text>().text = levelNumber + "";
        GetComponent<Button>().onClick.AddListener(selectLevel);
    }

    //----------Select Level----
	public void selectLevel()
    {
        ConsoliGSSUtills.hideBanner();
        SoundManager.instance.buttonSound(GameConstants.Volume);
        // Stored zero-based: level 1 is saved as 0.
        PlayerPrefs.SetInt(GameConstants.selectedLevelNumber, levelNumber - 1);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTime, levelTime);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTargetCustomers, targetCustomers);
        PlayerPrefs.SetInt(GameConstants.selectedLevelTotalCustomers, totalCustomers);
        PlayerPrefs.SetInt(GameConstants.numberForGiveDataToGP, numberForGiveData);
        // The unlock count is saved under a key tied to this level, so scene 1 knows how many
        // index keys to read.
        PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlock + levelNumber, numberOfItemsToUnlockByThisLevel);

        for (int i = 0; i < numberOfItemsToUnlockByThisLevel; i++)
        {
            // The level and index are appended as text: level 3 with i = 1 gives the key
            // levelNumberItemUnlockIndex + "31". indexesOfUnlockingItem needs at least
            // numberOfItemsToUnlockByThisLevel entries.
            PlayerPrefs.SetInt(GameConstants.levelNumberItemUnlockIndex + levelNumber + i, indexesOfUnlockingItem[i]);
        }

        SceneManager.LoadScene(1);
    }
}
