/*
 * Plays scene 0 as a player would and checks what each step shows and saves. It covers the splash,
 * the settings toggles and their saved status keys, the about-us, shop and exit dialogues, and the
 * level map's sprites, stars and ship. Dialogue placement is compared with marker objects such as
 * DialogueInPosition and SettingsPosition0 to 3. Opened links and ads are checked through the
 * shared log. Progress is seeded with Complete before the menu is loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu (scene 0) as a player uses it: start, settings, about-us and shop dialogs, exit dialog, level map, level select, shop.
public class MenuTests : GameTest
{
    /// <summary>
    /// Button states are told apart by sprite name, e.g. "MusicOn" against "MusicOff".
    /// </summary>
    static string Sprite(string name) { return Get<Image>(name).sprite.name; }

    static bool Active(string name) { return Find(name).activeInHierarchy; }

    static AudioSource Music { get { return SoundManager.instance.musicSource; } }

    /// <summary>
    /// Unlocks level + 1 under levelNumber and stores the stars of the level itself. For example,
    /// Complete(1, 2) opens level 2 and gives level 1 two stars.
    /// </summary>
    static void Complete(int level, int stars)
    {
        PlayerPrefs.SetInt(GameConstants.levelNumber + (level + 1), 1);
        PlayerPrefs.SetInt(GameConstants.levelStar + level, stars);
    }

    // The menu after its splash, as a player sees it.
    static void Menu() { Load(0); Engine.Wait(3); }

    /// <summary>
    /// The half-second wait lets the settings buttons reach their places before they are tapped or
    /// measured.
    /// </summary>
    static void OpenSettings() { Tap("SettingsButton"); Engine.Wait(0.5f); }

    /// <summary>
    /// A first load shows the splash with a partly filled bar and the logo on its marker. After 3 s
    /// the splash is gone, the balance is 400 and menu music plays. Reloading with 30 saved coins
    /// keeps 30, so the grant does not overwrite an existing balance.
    /// </summary>
    [Fact]
    public void FirstRunShowsTheSplashGivesFourHundredCoinsAndTheButtonStates()
    {
        Load(0);
        Assert.True(Active("SplashScreen"));
        Engine.Wait(1);
        float fill = Get<Image>("LoadingBar").fillAmount;
        // At 1 s the bar must be strictly between empty and full, which shows the splash is
        // mid-load.
        Assert.True(fill > 0 && fill < 1, "loading bar at " + fill);
        Assert.Equal(Find("LogoPosition").transform.position, Find("Logo").transform.position);
        Engine.Wait(2);
        Assert.False(Active("SplashScreen"));
        Assert.True(Active("PlayButton"));
        Assert.Equal(400, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Assert.Equal("SoundOn", Sprite("SoundButton"));
        Assert.Equal("MusicOn", Sprite("MusicButton"));
        Assert.True(Music.isPlaying);
        Assert.StartsWith("MainMenu", Music.clip.name);

        PlayerPrefs.SetInt(GameConstants.totalCoins, 30);
        Load(0);
        Assert.Equal(30, PlayerPrefs.GetInt(GameConstants.totalCoins));
    }

    /// <summary>
    /// The music button is hidden until settings opens, and the four settings children then sit on
    /// their markers. Each toggle flips its saved status between 0 and 1 and swaps its sprite; the
    /// music toggle also stops or starts the music. Within 0.5 s the buttons are hidden again.
    /// </summary>
    [Fact]
    public void SettingsOpenAndTheTogglesSwitchSoundAndMusic()
    {
        Menu();
        Assert.False(Active("MusicButton"));
        OpenSettings();
        // Child i of Settings is matched to marker i, so the children's order must follow the
        // markers.
        for (int i = 0; i < 4; i++)
            Assert.Equal(Find("SettingsPosition" + i).transform.position, Find("Settings").transform.GetChild(i).position);
        Tap("MusicButton");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.musicStatus));
        Assert.Equal("MusicOff", Sprite("MusicButton"));
        Assert.False(Music.isPlaying);
        Engine.Wait(0.5f);
        Assert.False(Active("MusicButton"));

        OpenSettings();
        Tap("MusicButton");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.musicStatus));
        Assert.Equal("MusicOn", Sprite("MusicButton"));
        Assert.True(Music.isPlaying);
        Engine.Wait(0.5f);

        OpenSettings();
        Tap("SoundButton");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.soundStatus));
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Engine.Wait(0.5f);
        OpenSettings();
        Tap("SoundButton");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.soundStatus));
        Assert.Equal("SoundOn", Sprite("SoundButton"));
    }

    /// <summary>
    /// Sound and music turned off stay off through loads of scene 1 and scene 0. Both sprites show
    /// off, the music stays silent, and tapping Play makes no button sound.
    /// </summary>
    [Fact]
    public void TogglesTurnedOffStayOffAcrossSceneLoads()
    {
        Menu();
        OpenSettings();
        Tap("SoundButton");
        Engine.Wait(0.5f);
        OpenSettings();
        Tap("MusicButton");
        Load(1);
        Engine.Wait(1);
        Assert.False(Music.isPlaying);
        Load(0);
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Assert.Equal("MusicOff", Sprite("MusicButton"));
        Assert.False(Music.isPlaying);
        Engine.Wait(3);
        Tap("PlayButton");
        Assert.False(Music.isPlaying);
        Assert.False(SoundManager.instance.soundSource.isPlaying);
    }

    /// <summary>
    /// About Us opens on the DialogueInPosition marker, and both of its links are logged as opened.
    /// The shop shows the first-run 400 coins, and both dialogues close with their buttons.
    /// </summary>
    [Fact]
    public void AboutUsAndShopDialoguesOpenAndCloseAndLinksOpenTheirAddress()
    {
        Menu();
        OpenSettings();
        Tap("AboutUsButton");
        Engine.Wait(0.5f);
        Assert.True(Active("AboutUsPanel"));
        Assert.Equal(Find("DialogueInPosition").transform.position, Find("AboutUsDialogue").transform.position);
        Tap("RateUsButton");
        Tap("MoreGamesButton");
        Assert.Contains("[open] " + MenuScene.StoreAddress, log);
        Assert.Contains("[open] https://play.google.com/store/search?q=melrovik", log);
        Tap("AboutUsCloseButton");
        Engine.Wait(0.5f);
        Assert.False(Active("AboutUsPanel"));

        Tap("ShopButton");
        Engine.Wait(0.5f);
        Assert.True(Active("ShopPanel"));
        Assert.Equal("400", Get<Text>("CoinsText").text);
        Tap("ShopCloseButton");
        Engine.Wait(0.5f);
        Assert.False(Active("ShopPanel"));
    }

    /// <summary>
    /// Escape held over two frames opens the exit dialogue with one interstitial ad. Play On closes
    /// it without quitting. A fresh Escape press followed by Quit sets QuitRequested.
    /// </summary>
    [Fact]
    public void EscapeOpensTheExitDialogueWithAnAdPlayOnClosesItQuitQuits()
    {
        Menu();
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Engine.PressKey(KeyCode.Escape); // held down a second frame: still one press
        Engine.Frame();
        Engine.Wait(0.5f);
        Assert.True(Active("ExitPanel"));
        Assert.Equal(Find("DialogueInPosition").transform.position, Find("ExitDialogue").transform.position);
        // Exactly one ad line is what proves the held key counted as one press.
        Assert.Single(log, l => l.StartsWith("[ads] interstitial ad shown"));
        Tap("PlayOnButton");
        Engine.Wait(0.5f);
        Assert.False(Active("ExitPanel"));
        Assert.False(Engine.QuitRequested);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Tap("QuitButton");
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// With level 1 done at two stars, the map shows 1 completed, 2 open and 3 locked. The ship
    /// sits at TruckPosition2 playing "2", and the scrollbar is at least at level 2's value. Home
    /// returns to the menu and its music.
    /// </summary>
    [Fact]
    public void LevelMapShowsLevelStatesAndTheShipTravelsToTheNewestHomeGoesBack()
    {
        Complete(1, 2);
        Menu();
        Tap("PlayButton");
        Engine.Wait(2);
        Assert.True(Active("LevelSelection"));
        Assert.False(Active("MainMenu"));
        Assert.Equal("CompletedLevel", Sprite("Level1"));
        Assert.Equal("OpenLevel", Sprite("Level2"));
        Assert.Equal("LockedLevel", Sprite("Level3"));
        Assert.Equal(Find("TruckPosition2").transform.position, Find("Truck").transform.position);
        Assert.Equal("2", Get<Animation>("Truck").playing);
        Assert.True(Get<Scrollbar>("Scrollbar").value >= Get<Level>("Level2").valueOfScroll);
        Tap("HomeButton");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("LevelSelection"));
        Assert.StartsWith("MainMenu", Music.clip.name);
    }

    // Level.playAnimations: completed levels show their stars, the newest open one glows, the rest are locked;
    // the map opens by itself when the kitchen's Home asked for it; from level 7 the ship has its second sprite.
    [Fact]
    public void LevelMapStatesAndStarsPerLevel()
    {
        // Levels 1 to 7 are completed, making 8 the newest open level. The loop checks levels 1 to
        // 4 only, which includes level 4 with 0 stars.
        int[] stars = { 3, 2, 1, 0, 3, 3, 3 };
        for (int i = 0; i < stars.Length; i++) Complete(i + 1, stars[i]);
        // This key makes scene 0 open straight on the map, so after 2 s the splash is already
        // gone.
        PlayerPrefs.SetInt(GameConstants.shouldLevelScreenActive, 1);
        Load(0);
        Engine.Wait(2);
        Assert.True(Active("LevelSelection"));
        Assert.False(Active("SplashScreen"));
        for (int i = 0; i < 4; i++)
        {
            string level = "Level" + (i + 1);
            Assert.Equal("CompletedLevel", Sprite(level));
            // Counts the FullStar sprites among Star1 to Star3, which must equal the saved stars.
            Assert.Equal(stars[i], Enumerable.Range(1, 3).Count(s => Sprite(level + "/Stars/Star" + s) == "FullStar"));
            Assert.Equal("Tube Animation", Get<Animation>(level).playing);
            Assert.Equal(Color.blue, Get<Text>(level + "/Text").color);
            Assert.False(Active(level + "/Glow"));
            Assert.True(Get<Button>(level).enabled);
        }
        Assert.Equal("OpenLevel", Sprite("Level8"));
        Assert.True(Active("Level8/Glow") && Active("Level8/Stars") && Get<Button>("Level8").enabled);
        Assert.Equal("Scale Animations", Get<Animation>("Level8").playing);
        Assert.Equal("LockedLevel", Sprite("Level9"));
        Assert.False(Active("Level9/Glow") || Active("Level9/Stars") || Get<Button>("Level9").enabled);
        Assert.Equal(Color.gray, Get<Text>("Level9/Text").color);
        // A locked level still shows its number, in grey.
        Assert.Equal("9", Get<Text>("Level9/Text").text);
        Assert.Equal("Ship2", Sprite("Truck"));
        Assert.Equal("8", Get<Animation>("Truck").playing);
    }

    /// <summary>
    /// Completing 1 to 9 opens level 10. Tapping locked level 11 writes nothing, so the -1 default
    /// survives, and the map stays. Tapping 10 stores index 9 with that level's time, customer
    /// counts and item-unlock entries. It then loads the kitchen, where the map object no longer
    /// exists and the target text shows 10.
    /// </summary>
    [Fact]
    public void SelectingAnOpenLevelStoresItsSettingsAndLoadsTheKitchenALockedOneDoesNothing()
    {
        for (int i = 1; i < 10; i++) Complete(i, 3);
        Menu();
        Tap("PlayButton");
        Engine.Wait(1);
        Tap("Level11");
        Assert.True(Active("LevelSelection"));
        Assert.Equal(-1, PlayerPrefs.GetInt(GameConstants.selectedLevelNumber, -1));
        Tap("Level10");
        Engine.Wait(1);
        Assert.Equal(9, PlayerPrefs.GetInt(GameConstants.selectedLevelNumber));
        Assert.Equal(160, PlayerPrefs.GetInt(GameConstants.selectedLevelTime));
        Assert.Equal(4, PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers));
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers));
        Assert.Equal(14, PlayerPrefs.GetInt(GameConstants.numberForGiveDataToGP));
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlock + 10));
        Assert.Equal(14, PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlockIndex + "100"));
        Assert.Equal(15, PlayerPrefs.GetInt(GameConstants.levelNumberItemUnlockIndex + "101"));
        Assert.Null(GameObject.Find("LevelSelection"));
        Assert.Equal("10", Get<Text>("TargetLevelText").text);
    }

    // Unpaid purchases grant nothing; one a test marks bought is granted by its button or by restore, and the
    // shop shows it greyed when it opens again.
    [Fact]
    public void ShopGrantsOnlyBoughtItemsRestoresThemAndGivesFreeCoinsForAVideo()
    {
        Menu();
        Tap("ShopButton");
        Engine.Wait(0.5f);
        Tap("UnlockEverythingButton");
        Tap("RemoveAdsButton");
        Tap("RestoreButton");
        // Both flags are summed, so a single check proves neither purchase was granted without
        // payment.
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isunlockAll) + PlayerPrefs.GetInt(GameConstants.isRemoveAds));
        Assert.True(Get<Button>("UnlockEverythingButton").enabled && Get<Button>("RemoveAdsButton").enabled);
        Assert.Equal(Color.white, Get<Image>("UnlockEverythingButton").color);

        // Adds 20 to 400, updating both the saved balance and the shop text.
        Tap("FreeCoinsButton");
        Assert.Equal(420, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Assert.Equal("420", Get<Text>("CoinsText").text);

        // Only unlock everything is marked bought. Its button then sets isunlockAll and greys and
        // disables the button and its icon, while remove ads stays unset.
        PELDERIXInAppPurchases.MarkBoughtForTest(GameConstants.unlockEverythingKey);
        Tap("UnlockEverythingButton");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.isunlockAll));
        Assert.Equal(Color.gray, Get<Image>("UnlockEverythingButton").color);
        Assert.Equal(Color.gray, Get<Image>("UnlockEverythingIcon").color);
        Assert.False(Get<Button>("UnlockEverythingButton").enabled);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isRemoveAds));

        PELDERIXInAppPurchases.MarkBoughtForTest(GameConstants.removeAdsKey);
        // Restore grants the remove-ads product just marked bought, logs that ads are removed and
        // disables its button.
        Tap("RestoreButton");
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.isRemoveAds));
        Assert.Contains("[ads] ads removed", log);
        Assert.False(Get<Button>("RemoveAdsButton").enabled);

        // After a menu reload, the reopened shop shows both items greyed and disabled.
        Menu();
        Tap("ShopButton");
        Assert.Equal(Color.gray, Get<Image>("RemoveAdsIcon").color);
        Assert.False(Get<Button>("UnlockEverythingButton").enabled || Get<Button>("RemoveAdsButton").enabled);
    }
}
