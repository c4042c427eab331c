// SoundManager: plays the game's music and sounds. Kept across scenes (the first one), a second one destroys itself.
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    [Header("Audio Sources")]
    public AudioSource musicSource;
    public AudioSource soundSource;

    [Header("Music Tracks")]
    public AudioClip[] gamePlay;
    public AudioClip[] levelSelection;
    public AudioClip[] mainMenu;

    [Header("Sounds")]
    public AudioClip button, popUpDialogue, popDownDialogue, itemPick, itemPlacement, itemDrop, wrongMove;
    public AudioClip itemUnlock, crakcEgg, cook, frying, burnt, grill, toasterCook, coffeePouring, saucePouring;
    public AudioClip customerIn, customerOut, customerThinking, maleWaiting, femaleWaiting, maleHappy, femaleHappy;
    public AudioClip maleAngry, femaleAngry, characterPop, sparckles, coinsAdd, coinsSubtract, coinsCount;
    public AudioClip coinsThrough, pirate, ship, levelComplete, levelFail, boilingPan, eggBoiling;

    /// <summary>
    /// instance is set here, so other scripts must not use it before this Awake has run.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    bool isSoundOn()
    {
        // A missing key counts as sound on.
        return PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1;
    }

    void playSound(AudioClip clip, float volume)
    {
        if (isSoundOn())
        {
            // PlayOneShot lets short sounds overlap and leaves the current clip alone. The volume
            // given scales soundSource.volume rather than replacing it.
            soundSource.PlayOneShot(clip, volume);
        }
    }

    //sounds the callers wait for (soundSource.isPlaying) and stop (soundSource.Stop)
    void playLongSound(AudioClip clip, float volume)
    {
        if (isSoundOn())
        {
            // Replaces soundSource's clip and volume. The volume stays for later one-shots, so 0.5
            // here followed by a one-shot at 0.5 plays at 0.25. With sound off, nothing starts and
            // there is nothing to stop.
            soundSource.clip = clip;
            soundSource.volume = volume;
            soundSource.Play();
        }
    }

    //---------------Music---------------
    public void changeTrack(AudioClip clip)
    {
        // The clip is assigned even when music is off, so a later playMusic starts this track.
        musicSource.clip = clip;
        playMusic();
    }

    public void playMusic()
    {
        // Checked only when playback starts (default on). Turning music off later takes stopMusic.
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            musicSource.loop = true;
            musicSource.Play();
        }
    }

    public void stopMusic()
    {
        // Stops regardless of the music setting.
        musicSource.Stop();
    }

    //---------------Sounds---------------
    public void boilingPanSound(float volume) { playLongSound(boilingPan, volume); }
    public void EggBoilingSound(float volume) { playLongSound(eggBoiling, volume); }
    public void buttonSound(float volume) { playSound(button, volume); }
    public void popUpDialogueSound(float volume) { playSound(popUpDialogue, volume); }
    public void popDownDialogueSound(float volume) { playSound(popDownDialogue, volume); }
    public void itemPickSound(float volume) { playSound(itemPick, volume); }
    public void itemPlacementSound(float volume) { playSound(itemPlacement, volume); }
    public void itemDropSound(float volume) { playSound(itemDrop, volume); }
    public void wrongMoveSound(float volume) { playSound(wrongMove, volume); }
    public void itemUnlockSound(float volume) { playSound(itemUnlock, volume); }
    public void crakcEggSound(float volume) { playSound(crakcEgg, volume); }
    public void cookSound(float volume) { playSound(cook, volume); }
    public void fryingSound(float volume) { playSound(frying, volume); }
    public void burntSound(float volume) { playSound(burnt, volume); }
    public void grillSound(float volume) { playSound(grill, volume); }
    public void toasterCookSound(float volume) { playSound(toasterCook, volume); }
    public void coffeePouringSound(float volume) { playSound(coffeePouring, volume); }
    public void saucePouringSound(float volume) { playSound(saucePouring, volume); }
    public void customerInSound(float volume) { playSound(customerIn, volume); }
    public void customerOutSound(float volume) { playSound(customerOut, volume); }
    public void customerThinkingSound(float volume) { playSound(customerThinking, volume); }
    public void maleWaitingSound(float volume) { playSound(maleWaiting, volume); }
    public void femaleWaitingSound(float volume) { playSound(femaleWaiting, volume); }
    public void maleHappySound(float volume) { playSound(maleHappy, volume); }
    public void femaleHappySound(float volume) { playSound(femaleHappy, volume); }
    public void maleAngrySound(float volume) { playSound(maleAngry, volume); }
    public void femaleAngrySound(float volume) { playSound(femaleAngry, volume); }
    public void characterPopSound(float volume) { playSound(characterPop, volume); }
    public void sparcklesSound(float volume) { playSound(sparckles, volume); }
    public void coinsAddSound(float volume) { playSound(coinsAdd, volume); }
    public void coinsSubtractSound(float volume) { playSound(coinsSubtract, volume); }
    public void coinsCountSound(float volume) { playSound(coinsCount, volume); }
    public void coinsThroughSound(float volume) { playSound(coinsThrough, volume); }
    public void pirateSound(float volume) { playSound(pirate, volume); }
    public void shipSound(float volume) { playSound(ship, volume); }
    public void levelCompleteSound(float volume) { playSound(levelComplete, volume); }
    public void levelFailSound(float volume) { playSound(levelFail, volume); }
}
