/*
 * Drives the kitchen scene through GameTest's level start, taps, drags and simulated waits. It
 * then checks UI text, active panels, sprites and the PlayerPrefs entries the level flow writes.
 * Each test begins with StartLevel, so its state is that fresh level plus any PlayerPrefs the test
 * sets itself. Most steps are followed by Engine.Wait so that timed effects finish before the next
 * assertion. Where a test checks a purchase, it reads the coin balance back as 400 before the
 * price is taken.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The kitchen's level flow: unlocking, clock and power-up, level end, pause, recipe book, tutorial, pirates, ad button.
public class LevelFlowTests : GameTest
{
    /// <summary>
    /// Numbers are compared as the displayed string, e.g. "100" on the clock.
    /// </summary>
    static string Text(string name) { return Get<Text>(name).text; }

    /// <summary>
    /// Uses activeInHierarchy, so an object whose parent is hidden counts as hidden.
    /// </summary>
    static bool Active(string name) { return Find(name).activeInHierarchy; }

    static int Coins { get { return PlayerPrefs.GetInt(GameConstants.totalCoins, 0); } }

    /// <summary>
    /// Looked up on each use, so it always follows the GameManager of the level started last.
    /// </summary>
    static GameManager Game { get { return Get<GameManager>("GameManager"); } }

    // An omelette as a player makes it: egg into the bowl, the beaten eggs onto Pan1, the omelette onto the customer.
    static void ServeOmelette(int egg, string customer)
    {
        // Each wait lets the previous step finish: 1.5 s after the egg, 6 s on the pan. The cooked
        // dish is then picked up as Bowl(Clone), not as the original Bowl.
        Drag("Egg" + egg, "Bowl");
        Engine.Wait(1.5f);
        Drag("Bowl", "Pan1");
        Engine.Wait(6);
        Drag("Bowl(Clone)", customer);
    }

    // The clock running out, as Timer calls it at 0 (the clock itself is waited out only in the clock test).
    static void TimeUp() { Game.timeUpOfLevel(); Engine.Wait(3); }

    /// <summary>
    /// The unlock panel quotes 30 coins against a 400 balance, and Not Now closes it without
    /// charging. OK removes the lock, frees Pan2, leaves 400 - 30 = 370 coins and saves the unlock
    /// under the lock's name.
    /// </summary>
    [Fact]
    public void LevelSixOffersTheSecondPanAndOkPaysForIt()
    {
        StartLevel(6);
        Engine.Wait(1);
        Assert.True(Active("Pan2") && !Get<Pan>("Pan2").isFree);
        Tap("Pan2Lock");
        Engine.Wait(1);
        // Only the tail of the message is matched, so the wording before the coloured price can
        // change.
        Assert.Contains(">30</color> coins. Do you want to unlock", Text("UnlockPriceText"));
        Assert.Equal("400", Text("UnlockCoinsText"));
        Tap("UnlockNotNowButton");
        Engine.Wait(1);
        Assert.False(Active("UnlockPanel"));
        Tap("Pan2Lock");
        Engine.Wait(1);
        Tap("UnlockOkButton");
        Engine.Wait(1);
        Assert.False(Active("Pan2Lock"));
        Assert.True(Get<Pan>("Pan2").isFree);
        Assert.Equal(370, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Pan2LockItemUnlocked"));
    }

    /// <summary>
    /// On level 1 the lock is still below its level, so a tap opens nothing and Pan2 stays hidden.
    /// On level 6, with 10 coins against the 30 price, OK opens the shop instead of buying.
    /// </summary>
    [Fact]
    public void LockDoesNothingBeforeItsLevelAndWithTooFewCoinsOpensTheShop()
    {
        StartLevel(1);
        Engine.Wait(1);
        Tap("Pan2Lock");
        Engine.Wait(1);
        Assert.False(Active("UnlockPanel"));
        Assert.False(Active("Pan2"));

        StartLevel(6);
        Engine.Wait(1);
        // This is set after the level starts, so the lowered balance is the one read when the lock
        // is tapped.
        PlayerPrefs.SetInt(GameConstants.totalCoins, 10);
        Tap("Pan2Lock");
        Engine.Wait(1);
        Assert.Contains("You don't have enough coins", Text("UnlockPriceText"));
        Tap("UnlockOkButton");
        Engine.Wait(1);
        // The shop counts as open when its y position is 0.
        Assert.Equal(0f, Find("ShopDialogue").transform.position.y);
        Assert.Equal("10", Text("ShopDialogue/CoinsText"));
        Assert.True(Active("Pan2Lock"));
        Assert.Equal(10, Coins);
    }

    /// <summary>
    /// The omelette's coins are left uncollected, and the level stays open on the clock alone.
    /// After 98 s there is no fail panel; 4 s later the panel is up, the clock is frozen at 1, and
    /// 0 of 3 customers are counted.
    /// </summary>
    [Fact]
    public void ClockCountsDownAndTimeUpEndsTheLevel()
    {
        StartLevel(1);
        Engine.Wait(8);
        ServeOmelette(1, "Customer1");
        Engine.Wait(5);
        Assert.True(Active("Coins1")); // left lying: the level stays open until the clock runs out
        Assert.Equal("100", Text("ClockText"));
        Engine.Wait(98);
        Assert.False(Active("LevelFailPanel"));
        Engine.Wait(4);
        Assert.Equal("1", Text("ClockText"));
        Assert.True(Active("LevelFailPanel"));
        Assert.Equal("0/3", Text("FailCustomersText"));
    }

    /// <summary>
    /// With 20 coins, OK on the offer opens the shop, charges nothing, and the clock keeps moving.
    /// With 400 coins, OK charges 30, leaving 370, closes the offer and stops the clock.
    /// </summary>
    [Fact]
    public void StopTimePowerUpIsBoughtOnlyWithEnoughCoins()
    {
        StartLevel(1);
        PlayerPrefs.SetInt(GameConstants.totalCoins, 20);
        Tap("StopTimeButton");
        Engine.Wait(1);
        Assert.Contains("You don't have enough coins", Text("PowerUpText"));
        Tap("PowerUpOkButton");
        Engine.Wait(1);
        Assert.Equal(0f, Find("ShopDialogue").transform.position.y);
        Assert.Equal(20, Coins);
        // Two readings 2 s apart must differ, which shows the refused purchase did not stop time.
        string clock = Text("ClockText");
        Engine.Wait(2);
        Assert.NotEqual(clock, Text("ClockText"));

        PlayerPrefs.SetInt(GameConstants.totalCoins, 400);
        Tap("StopTimeButton");
        Engine.Wait(1);
        Tap("PowerUpOkButton");
        Engine.Wait(1);
        Assert.Equal(370, Coins);
        Assert.False(Active("PowerUpPanel"));
        clock = Text("ClockText");
        Engine.Wait(3);
        Assert.Equal(clock, Text("ClockText"));
    }

    /// <summary>
    /// Three serves with their coins collected save three stars under levelStar + 1. The complete
    /// panel mirrors the saved coins and score. Watch adds 20 to both the balance and the panel,
    /// and Next shows the map with level 2 opened.
    /// </summary>
    [Fact]
    public void ServingEveryCustomerCompletesTheLevelWithThreeStarsAndNextOpensLevelTwo()
    {
        StartLevel(1);
        Engine.Wait(8);
        for (int i = 1; i <= 3; i++) ServeOmelette(i, "Customer" + i);
        Engine.Wait(3);
        for (int i = 1; i <= 3; i++) { Tap("Coins" + i); Engine.Wait(0.5f); }
        Engine.Wait(4);
        Assert.True(Active("LevelCompletePanel"));
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.levelStar + 1));
        Assert.Equal("Star3", Get<Image>("CompleteStar3").sprite.name);
        Assert.Equal("3/3", Text("CompleteCustomersText"));
        Assert.Equal(Coins.ToString(), Text("CompleteCoinsText"));
        Assert.Equal(PlayerPrefs.GetInt(GameConstants.totalScore).ToString(), Text("CompleteScoreText"));
        int coins = Coins;
        Tap("CompleteWatchButton");
        // This is checked with no wait after the tap, so the reward is credited at once.
        Assert.Equal(coins + 20, Coins);
        Assert.Equal((coins + 20).ToString(), Text("CompleteCoinsText"));
        Tap("NextButton");
        Engine.Wait(1);
        Assert.True(Active("LevelSelection"));
        Assert.Equal("OpenLevel", Get<Image>("Level2").sprite.name);
        Assert.Equal("CompletedLevel", Get<Image>("Level1").sprite.name);
    }

    /// <summary>
    /// The first timeout hides the skip button; after a replay, a second timeout shows it. Skipping
    /// opens level 2, whose clock reads 118 after 3 s of play.
    /// </summary>
    [Fact]
    public void AfterTwoFailuresReplayThenSkipOpensTheNextLevelAndTheGameRuns()
    {
        StartLevel(1);
        TimeUp();
        Assert.True(Active("LevelFailPanel"));
        Assert.False(Active("SkipLevelButton"));
        Tap("FailReplayButton");
        Assert.True(Active("LevelSelection"));
        Tap("Level1");
        Engine.Wait(1);
        Tap("PlayButton");
        TimeUp();
        Engine.Wait(8);
        Assert.Equal(0f, Time.timeScale); // the fail dialog stops the game behind it
        Tap("SkipLevelButton");
        Engine.Wait(1);
        Assert.Equal("OpenLevel", Get<Image>("Level2").sprite.name);
        Tap("Level2");
        Engine.Wait(1);
        Tap("PlayButton");
        Engine.Wait(3);
        Assert.Equal("118", Text("ClockText"));
    }

    /// <summary>
    /// Each case calls commonThingsOnGameComplete directly. Below target gives 0 and the fail
    /// panel, meeting target gives 1, beyond target but short of total gives 2, and serving every
    /// customer gives 3.
    /// </summary>
    [Fact]
    public void StarsFollowServedCustomersAgainstTargetAndTotal()
    {
        StartLevel(1);
        GameManager game = Game;
        // served, target, total -> stars (0: failed)
        int[][] cases = { new[] { 1, 2, 3, 0 }, new[] { 2, 2, 3, 1 }, new[] { 3, 2, 4, 2 }, new[] { 3, 2, 3, 3 }, new[] { 1, 1, 1, 3 }, new[] { 3, 3, 3, 3 } };
        foreach (int[] c in cases)
        {
            game.serveCustomers = c[0];
            game.targetCustomers = c[1];
            game.totalCustomersOfLevel = c[2];
            game.commonThingsOnGameComplete();
            // The -1 default makes a missing key fail, so a failed level must actually store 0.
            Assert.Equal(c[3], PlayerPrefs.GetInt(GameConstants.levelStar + 1, -1));
            Assert.Equal(c[3] == 0, Active("LevelFailPanel"));
            // The panel is hidden again so each case's own outcome is what the next check sees.
            Find("LevelFailPanel").SetActive(false);
        }
    }

    /// <summary>
    /// Each call is followed by a 1 s wait, and the dialog counts as shown when its y reaches 0. It
    /// first shows on the third call, again two calls after Not Now, and not again after Like,
    /// which logs the store address.
    /// </summary>
    [Fact]
    public void RateDialogComesOnEverySecondLevelEndUntilLiked()
    {
        StartLevel(1);
        GameComplete complete = Game.gameComplete;
        Transform rate = Find("RateDialogue").transform;
        bool RateDialogCame() { complete.callRatingDialogue(); Engine.Wait(1); return rate.position.y == 0; }
        Assert.False(RateDialogCame());
        Assert.False(RateDialogCame());
        Assert.True(RateDialogCame());
        Assert.Equal(0f, Time.timeScale);
        Tap("RateNotNowButton");
        Engine.Wait(1);
        Assert.True(Active("LevelFailPanel"));
        Assert.False(RateDialogCame());
        Assert.True(RateDialogCame());
        Tap("LikeButton");
        Assert.Contains("[open] " + MenuScene.StoreAddress, log);
        Engine.Wait(1);
        Assert.False(RateDialogCame());
        Assert.False(RateDialogCame());
        Tap("FailHomeButton");
        Engine.Wait(1);
        Assert.True(Active("MainMenu"));
    }

    /// <summary>
    /// With repeated 0-served ends, the first hides the skip button and the second shows it. An end
    /// with 2 served in between starts the count over, so the next failure hides it again.
    /// </summary>
    [Fact]
    public void WatchVideoButtonShowsOnlyAfterASecondFailureInARow()
    {
        StartLevel(1);
        GameManager game = Game;
        bool SkipShownAfterEnd(int served) { game.serveCustomers = served; game.commonThingsOnGameComplete(); return Active("SkipLevelButton"); }
        Assert.False(SkipShownAfterEnd(0));
        Assert.True(SkipShownAfterEnd(0));
        SkipShownAfterEnd(2);
        Assert.False(SkipShownAfterEnd(0));
    }

    /// <summary>
    /// Pause logs an interstitial ad and freezes the clock; Resume hides the panel and restarts it.
    /// The Paused helper reopens the panel before each button, so each button is tried from a fresh
    /// pause.
    /// </summary>
    [Fact]
    public void PausePausesResumesTogglesAndLeaves()
    {
        StartLevel(1);
        Tap("PauseButton");
        Engine.Wait(1);
        Assert.Contains("[ads] interstitial ad shown (3)", log);
        Assert.True(Active("PausePanel"));
        string clock = Text("ClockText");
        Engine.Wait(2);
        Assert.Equal(clock, Text("ClockText"));
        Tap("ResumeButton");
        Engine.Wait(2);
        Assert.False(Active("PausePanel"));
        Assert.NotEqual(clock, Text("ClockText"));
        void Paused(string button) { Engine.Wait(1); Tap("PauseButton"); Engine.Wait(1); Tap(button); }
        Paused("PauseMusicButton");
        Assert.False(SoundManager.instance.musicSource.isPlaying);
        Paused("PauseSoundButton");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.soundStatus));
        // Both icons are checked after both toggles, so each must keep its off sprite while the
        // other changes.
        Assert.Equal("MusicOff", Get<Image>("PauseMusicIcon").sprite.name);
        Assert.Equal("SoundOff", Get<Image>("PauseSoundIcon").sprite.name);
        Paused("PauseReplayButton");
        Assert.True(Active("LevelSelection"));
        Tap("Level1");
        Engine.Wait(1);
        Tap("PlayButton");
        Paused("PauseHomeButton");
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void RecipeBookOpensOverAStoppedGameAndCloses()
    {
        StartLevel(1);
        Tap("BookButton");
        Engine.Wait(1);
        Assert.True(Active("RecipeText"));
        string clock = Text("ClockText");
        Engine.Wait(2);
        Assert.Equal(clock, Text("ClockText"));
        Tap("RecipeCloseButton");
        Engine.Wait(2);
        Assert.False(Active("RecipePanel"));
        Assert.NotEqual(clock, Text("ClockText"));
    }

    /// <summary>
    /// The hand shows at 11.5 s, hides on the first drag and returns after the serve; its sprite is
    /// unchanged 0.4 s and 0.7 s after the coins are tapped. On level 6 it sits exactly on Pan2Lock
    /// and hides when the lock is tapped. A later play of level 1 no longer shows it.
    /// </summary>
    [Fact]
    public void TutorialHandGuidesTheFirstPlaysAndTheFirstUnlock()
    {
        StartLevel(1);
        Engine.Wait(11.5f);
        Assert.True(Active("TutorialHand"));
        Drag("Egg1", "Bowl");
        Assert.False(Active("TutorialHand"));
        Engine.Wait(1.5f);
        Drag("Bowl", "Pan1");
        Engine.Wait(6);
        Drag("Bowl(Clone)", "Customer1");
        Engine.Wait(3);
        Assert.True(Active("TutorialHand")); // on the first coins, clicking
        Tap("Coins1");
        Sprite hand = Get<Image>("TutorialHand").sprite;
        Engine.Wait(0.4f);
        Assert.Same(hand, Get<Image>("TutorialHand").sprite);
        Engine.Wait(0.3f);
        Assert.Same(hand, Get<Image>("TutorialHand").sprite);

        StartLevel(6);
        Engine.Wait(1);
        Assert.True(Active("TutorialHand"));
        Assert.Equal(Find("Pan2Lock").transform.position, Find("TutorialHand").transform.position);
        Tap("Pan2Lock");
        Assert.False(Active("TutorialHand"));

        StartLevel(1);
        Engine.Wait(11.5f);
        Assert.False(Active("TutorialHand"));
    }

    /// <summary>
    /// On level 20, coins left lying for 8 s are taken. A pirate shows, the pile is gone, and the
    /// coins can no longer be tapped or counted. The entered-customers text reads 5, and 2 s later
    /// the pirate is gone.
    /// </summary>
    [Fact]
    public void PiratesTakeCoinsLeftLyingFromLevelTwentyAndTheNextCustomerComes()
    {
        Random.InitState(7); // the first customer of level 20 then orders an omelette
        StartLevel(20);
        Engine.Wait(13);
        ServeOmelette(1, "Customer1");
        Engine.Wait(3);
        Assert.True(Active("Coins1Pile"));
        int coins = Coins;
        Engine.Wait(8);
        Assert.True(Active("Pirate1"));
        Assert.False(Active("Coins1Pile"));
        Assert.False(Engine.Tap(Find("Coins1")));
        Assert.Equal(coins, Coins);
        Assert.Equal("5", Text("CustomersEnteredText"));
        Engine.Wait(2);
        Assert.False(Active("Pirate1"));
    }

    [Fact]
    public void AdButtonShowsAnAdAndShakesNowAndThen()
    {
        StartLevel(1);
        Tap("AdButton");
        Assert.Contains("[ads] interstitial ad shown (0)", log);
        Animation shake = Get<Animation>("AdButton");
        Engine.Wait(29);
        Assert.False(shake.isPlaying);
        // Steps one second at a time until the shake plays, up to 50 s. The start only has to fall
        // inside that window, and the shake must have stopped 10.5 s later.
        for (int s = 30; s <= 50 && !shake.isPlaying; s++) Engine.Wait(1);
        Assert.True(shake.isPlaying);
        Engine.Wait(10.5f);
        Assert.False(shake.isPlaying);
    }
}
