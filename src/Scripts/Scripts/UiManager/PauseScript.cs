/*
 * Drives the pause dialogue. Opening it shows an ad, slides it in and freezes time. Every button
 * goes through commonThings, which restores time, plays a click and logs the action. Resume and
 * both toggles slide the dialogue out and hide its parent, while replay and home reload scene 0.
 * Sound and music states persist in PlayerPrefs, default on, and their button sprites are found by
 * child position.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScript : MonoBehaviour
{
    public GameObject pauseDialogue;
    public GameObject pauseDialogueNewPosition, pauseDialogueOldPosition;
    public Sprite[] soundButtons, musicButtons;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetInt(GameConstants.soundStatus,1) == 1)
        {
            // Child 5 holds the sound button and child 4 the music button, each with its Image as
            // first child, so reordering these children changes which sprite is set. Index 0 of
            // each sprite array means on and index 1 means off.
            pauseDialogue.transform.GetChild(5).GetChild(0).GetComponent<Image>().sprite = soundButtons[0];
        }            
        else
        {
            pauseDialogue.transform.GetChild(5).GetChild(0).GetComponent<Image>().sprite = soundButtons[1];
        }
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            pauseDialogue.transform.GetChild(4).GetChild(0).GetComponent<Image>().sprite = musicButtons[0];
        }
        else
        {
            pauseDialogue.transform.GetChild(4).GetChild(0).GetComponent<Image>().sprite = musicButtons[1];
        }
    }

    public void clickOnPauseButton()
    {
        commonThings("Pause Button Clicked");
        ConsoliGSSUtills.showAd(3);
        pauseDialogue.transform.parent.gameObject.SetActive(true);
        // Time freezes only after the 0.3 s slide finishes.
        LeanTween.moveY(pauseDialogue, pauseDialogueNewPosition.transform.position.y, 0.3f).setOnComplete(()=> 
                                                                                                          {
                                                                            Time.timeScale = 0;
                                                                                                          });
    }

    public void clickOnReplay()
    {
        commonThings("Replay Button Clicked from Pause Dialogue");
        // The flag is stored before scene 0 loads; the home button loads the same scene without
        // setting it.
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive,1);
        Application.LoadLevel(0);
        LeanTween.moveY(pauseDialogue, pauseDialogueOldPosition.transform.position.y, 0.3f).setOnComplete(()=> 
                                                                                                          {
                                                                            diableParentOfDialogue();
                                                                                                          });
    }

    public void clickOnResume()
    {
        commonThings("Resume Button Clicked from Pause Dialogue");
        LeanTween.moveY(pauseDialogue, pauseDialogueOldPosition.transform.position.y, 0.3f).setOnComplete(()=> 
                                                                                                          {
                                                                                                              diableParentOfDialogue();
                                                                                                          });
        
    }

    public void soundToggle()
    {
        // Flips the saved sound flag (1 on, 0 off) and its sprite; the toggle also closes the
        // dialogue and unpauses.
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            PlayerPrefs.SetInt(GameConstants.soundStatus, 0);
            pauseDialogue.transform.GetChild(5).GetChild(0).GetComponent<Image>().sprite = soundButtons[1];
        }
        else
        {
            PlayerPrefs.SetInt(GameConstants.soundStatus, 1);
            pauseDialogue.transform.GetChild(5).GetChild(0).GetComponent<Image>().sprite = soundButtons[0];
        }
        commonThings("Sound Toggle Button Clicked from Pause Dialogue");
        LeanTween.moveY(pauseDialogue, pauseDialogueOldPosition.transform.position.y, 0.3f).setOnComplete(()=> 
                                                                                                          {
                                                                                                              diableParentOfDialogue();
                                                                                                          });
    }

    public void musicToggle()
    {
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            PlayerPrefs.SetInt(GameConstants.musicStatus, 0);
            // Music is also stopped or restarted right away through SoundManager, not only saved.
            SoundManager.instance.stopMusic();
            pauseDialogue.transform.GetChild(4).GetChild(0).GetComponent<Image>().sprite = musicButtons[1];
        }
        else
        {
            PlayerPrefs.SetInt(GameConstants.musicStatus, 1);
            SoundManager.instance.playMusic();
            pauseDialogue.transform.GetChild(4).GetChild(0).GetComponent<Image>().sprite = musicButtons[0];
        }
        commonThings("Music Toggle Button Clicked from Pause Dialogue");
        LeanTween.moveY(pauseDialogue, pauseDialogueOldPosition.transform.position.y, 0.3f).setOnComplete(()=> 
                                                                                                          {
                                                                                                              diableParentOfDialogue();
                                                                                                          });
    }

        public void clickOnHomeButton()
    {
        commonThings("Home Button Clicked from Pause Dialogue");
        ConsoliGSSUtills.showAd(1);
        Application.LoadLevel(0);
    }

    public void diableParentOfDialogue()
    {
        pauseDialogue.transform.parent.gameObject.SetActive(false);
    }

    public void commonThings(string text)
    {
        // Time scale goes back to 1 first so the closing slide can run, because the dialogue was
        // opened with time frozen.
        Time.timeScale = 1;
        SoundManager.instance.buttonSound(GameConstants.Volume);
        ConsoliGSSUtills.logScreen(text);
    }
}
