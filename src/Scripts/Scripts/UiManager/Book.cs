/*
 * Opens and closes the recipe dialogue. On open it slides into place and then pauses the game; on
 * close the game is unpaused, the dialogue slides out and its parent is hidden. Each button also
 * marks a tutorial flag as seen in PlayerPrefs.
 */
using UnityEngine;

public class Book : MonoBehaviour
{
    public GameObject RecipyDialogue;
    public GameObject[] positions;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void clickOnBookButton()
    {
        // Written only while still 0, so the flag becomes 1 the first time the book is opened and
        // stays that way.
        if(PlayerPrefs.GetInt("isBookOpenToturialRun",0) == 0)
        {
            PlayerPrefs.SetInt("isBookOpenToturialRun", 1);
        }
        SoundManager.instance.buttonSound(GameConstants.Volume);
        SoundManager.instance.popUpDialogueSound(GameConstants.Volume);
        RecipyDialogue.transform.parent.gameObject.SetActive(true);
        // timeScale drops to 0 only after the 0.3 s slide finishes, so the tween completes before
        // the freeze.
        LeanTween.moveY(RecipyDialogue, positions[0].transform.position.y, 0.3f).setOnComplete(() => 
                                                                                               {
                                                                                                   Time.timeScale = 0;
                                                                                               });
    }

    public void clickOnCrossButton()
    {
        // Unpausing comes first so the closing slide can run; the parent is deactivated only once
        // the dialogue has reached positions[1].
        Time.timeScale = 1;
       if(PlayerPrefs.GetInt("isCoinsPickToturialRun",0) == 0)
        {
            PlayerPrefs.SetInt("isCoinsPickToturialRun", 1);
        }
        SoundManager.instance.buttonSound(GameConstants.Volume);
        SoundManager.instance.popUpDialogueSound(GameConstants.Volume);
        LeanTween.moveY(RecipyDialogue, positions[1].transform.position.y, 0.3f).setOnComplete(() => {
                                                                                               RecipyDialogue.transform.parent.gameObject.SetActive(false);
                                                                                               });
    }
}
