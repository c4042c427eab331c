/*
 * Drives the main menu. On load it either jumps straight to level selection or plays a splash
 * sequence, then sets the sound and music icons from PlayerPrefs. Settings buttons fan out of
 * their container and collapse back with LeanTween, and toggleSettings records which state they
 * are in. About, shop and exit dialogs slide to dialoguePositions[0] to open and to
 * dialoguePositions[1] to close, with their parent holder enabled before and disabled after. Play
 * and home swap the active screen between this menu and levelSelection while changing the music
 * track and banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    [Header("GameObjects")]
    public GameObject levelSelection;
    public GameObject settingsButtons;
    public GameObject exitDialogue;
    /// <summary>
    /// Matched to settingsButtons children by index, so it needs at least as many entries as that
    /// container has children.
    /// </summary>
    public GameObject[] buttonsPosition;
    public GameObject[] dialoguePositions;
    public GameObject splashScreen;
    public GameObject loadingScreen;
    public GameObject logo;
    /// <summary>
    /// Index 0 is the logo target and 2 the veges target during the splash; 1 and 3 are where Play
    /// sets the splash panel and veges.
    /// </summary>
    public GameObject[] splashScreenPositions;
    public GameObject veges;

    [Header("UI Stuff")]
    public Image sound;
    public Image music;
    public Sprite[] soundImages;
    public Sprite[] musicImages;

    [Header("Other Variables")]
    public bool toggleSettings;


    private void Start()
    {
        // First-run grant: the flag is set together with the coins, so the 400 are given once and
        // later starts leave totalCoins alone.
        if (PlayerPrefs.GetInt(GameConstants.isCoinsGivenToUser, 0) == 0)
        {
            PlayerPrefs.SetInt(GameConstants.isCoinsGivenToUser, 1);
            PlayerPrefs.SetInt(GameConstants.totalCoins, 400);
        }

        // A value of 1 skips the splash and opens level selection with level music; it is reset to
        // 0 just below, so it applies to one load only.
        if (PlayerPrefs.GetInt(GameConstants.shouldLevelScreenActive, 0) == 1)
        {
            levelSelection.SetActive(true);
            SoundManager.instance.changeTrack(SoundManager.instance.levelSelection[Random.Range(0, SoundManager.instance.levelSelection.Length)]);
            levelSelection.GetComponent<LevelManager>().playAnimationsOfLevel();
        }
        else
        {
            StartCoroutine(splashLoading());
            SoundManager.instance.changeTrack(SoundManager.instance.mainMenu[Random.Range(0, SoundManager.instance.mainMenu.Length)]);
            levelSelection.SetActive(false);
        }
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 0);

        // Default 1 treats an unset preference as on; sprite index 0 is the on icon and 1 the off
        // icon, matching the toggle handlers.
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            sound.sprite = soundImages[0];
        }
        else
        {
            sound.sprite = soundImages[1];
        }

        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            music.sprite = musicImages[0];
        }
        else
        {
            music.sprite = musicImages[1];
        }
        ConsoliGSSUtills.logScreen("Banner Shown");
        ConsoliGSSUtills.showBanner();
    }

    /// <summary>
    /// The logo slides in over 0.5 s, then the loading bar fills in 0.1 steps every 0.1 s, about
    /// ten steps or one second, while veges slide across; after one more second the splash is
    /// hidden.
    /// </summary>
    IEnumerator splashLoading()
    {
        splashScreen.SetActive(true);
        LeanTween.move(logo, splashScreenPositions[0].transform.position,0.5f);
        yield return new WaitForSeconds(0.3f);
        
        float positionRatio = 0.0f;
        LeanTween.moveX(veges, splashScreenPositions[2].transform.position.x, 1.0f);
        while (true)
        {
            positionRatio += 0.1f;
            loadingScreen.GetComponent<Image>().fillAmount = positionRatio;
            yield return new WaitForSeconds(0.1f);
            if (positionRatio >= 1.0f)
                break;
        }
         
        yield return new WaitForSeconds(1.0f);
        splashScreen.SetActive(false);
        transform.gameObject.SetActive(true);
    }
    public void clickOnPlayButton()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        ConsoliGSSUtills.logScreen("Play Button Pressed");
        levelSelection.SetActive(true);
        transform.gameObject.SetActive(false);
        levelSelection.GetComponent<LevelManager>().playAnimationsOfLevel();
        SoundManager.instance.changeTrack(SoundManager.instance.levelSelection[Random.Range(0, SoundManager.instance.levelSelection.Length)]);
        ConsoliGSSUtills.hideBanner();
        veges.transform.position = splashScreenPositions[3].transform.position;
        splashScreen.transform.position = splashScreenPositions[1].transform.position;
    }
    /// <summary>
    /// Toggle: opening activates each child and tweens it to its buttonsPosition slot; a second
    /// press collapses them through moveButtonsBack.
    /// </summary>
    public void clickOnSettingsButton()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        if (!toggleSettings)
        {
            toggleSettings = true;
            SoundManager.instance.popUpDialogueSound(GameConstants.Volume);
            for (int i = 0; i < settingsButtons.transform.childCount; i++)
            {
                settingsButtons.transform.GetChild(i).gameObject.SetActive(true);
                LeanTween.move(settingsButtons.transform.GetChild(i).gameObject, buttonsPosition[i].transform.position, 0.3f);
            }
        }
        else
        {
            moveButtonsBack();
        }
    }
    /// <summary>
    /// Every child tweens back to the container position in 0.3 s, and all but child 0 are switched
    /// off after the same 0.3 s, so they vanish only when the tween ends.
    /// </summary>
    void moveButtonsBack()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        SoundManager.instance.popDownDialogueSound(GameConstants.Volume);
        toggleSettings = false;
        for (int i = 0; i < settingsButtons.transform.childCount; i++)
        {
            LeanTween.move(settingsButtons.transform.GetChild(i).gameObject, settingsButtons.transform.position, 0.3f);
            if(i!=0)
            StartCoroutine(doOffObjects(settingsButtons.transform.GetChild(i).gameObject));
        }
    }
    /// <summary>
    /// Flips the stored flag and icon, then closes the settings fan; no sound source is started or
    /// stopped here.
    /// </summary>
    public void clickOnToggleSound()
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            sound.sprite = soundImages[1];
            PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
        }
        else
        {
            sound.sprite = soundImages[0];
            PlayerPrefs.SetInt(GameConstants.soundStatus, 1);
        }
        moveButtonsBack();
    }
    /// <summary>
    /// Unlike the sound toggle, this also stops or restarts music through SoundManager so the
    /// change is heard at once.
    /// </summary>
    public void clickOnToggleMusic()
    {
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            music.sprite = musicImages[1];
            PlayerPrefs.SetInt(GameConstants.musicStatus, 0);
            SoundManager.instance.stopMusic();
        }
        else
        {
            music.sprite = musicImages[0];
            PlayerPrefs.SetInt(GameConstants.musicStatus, 1);
            SoundManager.instance.playMusic();
        }
        moveButtonsBack();
    }
    /// <summary>
    /// The parent holder is enabled first so the slide to dialoguePositions[0] is visible; the
    /// settings fan closes at the same time.
    /// </summary>
    public void clickOnAboutUsOrShop(GameObject dialogue)
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        SoundManager.instance.popDownDialogueSound(GameConstants.Volume);
        dialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.move(dialogue, dialoguePositions[0].transform.position, 0.3f);
        moveButtonsBack();
    }
    public void clickOnCrossOfDialogues(GameObject dialogue)
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        SoundManager.instance.popUpDialogueSound(GameConstants.Volume);
        // The holder is disabled only in the completion callback, so the 0.3 s slide out plays
        // before it disappears.
        LeanTween.move(dialogue, dialoguePositions[1].transform.position, 0.3f).setOnComplete(() => {
            dialogue.transform.parent.gameObject.SetActive(false);
        });
    }

    public void clickOnLinkButtons(string link)
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        Application.OpenURL(link);
    }

    IEnumerator doOffObjects(GameObject button)
    {
        yield return new WaitForSeconds(0.3f);
        button.SetActive(false);
    }

    /// <summary>
    /// Switches to a random main-menu track, stops the effect source, requests ad 1, then shows
    /// this menu and hides level selection.
    /// </summary>
    public void clickOnHomeButton()
    {
        SoundManager.instance.changeTrack(SoundManager.instance.mainMenu[Random.Range(0, SoundManager.instance.mainMenu.Length)]);
        SoundManager.instance.soundSource.Stop();
        SoundManager.instance.buttonSound(GameConstants.Volume);
        ConsoliGSSUtills.logScreen("Home Button pressed from level Selection");
        ConsoliGSSUtills.showAd(1);
        transform.gameObject.SetActive(true);
        levelSelection.SetActive(false);
        ConsoliGSSUtills.showBanner();
    }

    void Update()
    {
        // Escape, which Unity also raises for the Android back button, opens the exit dialog and
        // requests ad 0 on each press.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.instance.buttonSound(GameConstants.Volume);
            ConsoliGSSUtills.logScreen("Exit Ad Shown");
            exitDialogue.transform.parent.gameObject.SetActive(true);
            LeanTween.move(exitDialogue, dialoguePositions[0].transform.position, 0.3f);
            ConsoliGSSUtills.showAd(0);
        }
    }

    public void clickOnPlayOn()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        LeanTween.move(exitDialogue, dialoguePositions[1].transform.position, 0.3f).setOnComplete(() => {
            exitDialogue.transform.parent.gameObject.SetActive(false);
        });
    }
    public void clickOnQuitButton()
    {
        SoundManager.instance.buttonSound(GameConstants.Volume);
        Application.Quit();
    }
}
