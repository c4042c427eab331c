/*
 * Builds the menu scene in code: the main menu with its settings buttons, the level map, the
 * splash screen and the about-us, shop and exit dialogs, each wired to a MainMenu handler. The
 * Levels table holds all level data. BuildLevelMap turns each row into a Level component on a map
 * button, and each row's unlock indexes refer to KitchenScene's objectsToUnlock order. BuildShop
 * is public so the kitchen can build the same shop into its own dialog.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// Scene 0, the menu, as the editor would have saved it: splash, main menu with settings, about-us, shop and
// exit dialogs, and the level map with its 25 levels.
public static class MenuScene
{
    /// <summary>
    /// The about-us rate button passes this value to clickOnLinkButtons.
    /// </summary>
    public const string StoreAddress = "https://play.google.com/store/apps/details?id=com.melrovik.breakfast.maker.island.cooking.story";

    // Per level: time (s), customers, target, orders (the first n of GameData's, which add items in this order:
    // OM EGG PC RB, FE, B at 8, C at 11, ON 14, T 15, BR 16, BC 18, SS 19, J 22, FR 25), then the indexes in the
    // kitchen's UnlockingItemManager.objectsToUnlock of what the level makes available (see KitchenScene).
    public static readonly int[][] Levels =
    {
        new[] { 120, 3, 2, 1 }, new[] { 120, 3, 2, 2, 0 }, new[] { 120, 3, 2, 3, 1 }, new[] { 120, 3, 2, 4, 2 },
        new[] { 130, 4, 3, 5 }, new[] { 140, 4, 3, 8, 3 }, new[] { 140, 4, 3, 8 }, new[] { 150, 5, 4, 11, 4 },
        new[] { 150, 5, 4, 11 }, new[] { 160, 5, 4, 14, 14, 15 }, new[] { 160, 5, 4, 14, 5 }, new[] { 170, 6, 4, 15, 9, 6 },
        new[] { 170, 6, 5, 16, 7 }, new[] { 180, 6, 5, 18, 8 }, new[] { 180, 6, 5, 18 }, new[] { 190, 7, 5, 19, 12, 10 },
        new[] { 190, 7, 5, 20, 11 }, new[] { 200, 7, 6, 22 }, new[] { 200, 7, 6, 22 }, new[] { 210, 8, 6, 25 },
        new[] { 210, 8, 6, 25 }, new[] { 220, 8, 7, 28, 13 }, new[] { 220, 8, 7, 28 }, new[] { 230, 9, 7, 30 },
        new[] { 240, 10, 8, 30 },
    };

    public static void Build()
    {
        Shared();
        GameObject canvas = Obj("Canvas", null);

        GameObject m = Img("MainMenu", canvas, 0, 0, "MenuBackground").gameObject;
        MainMenu menu = m.AddComponent<MainMenu>();
        Btn("PlayButton", m, menu.clickOnPlayButton, 0, -100);
        GameObject settings = menu.settingsButtons = Obj("Settings", m, -400, -250);
        Btn("SettingsButton", settings, menu.clickOnSettingsButton);
        menu.sound = Btn("SoundButton", settings, menu.clickOnToggleSound).GetComponent<Image>();
        menu.music = Btn("MusicButton", settings, menu.clickOnToggleMusic).GetComponent<Image>();
        // The button is made without a handler because its about-us dialog does not exist yet; the
        // listener is added once that dialog is built.
        Button aboutUs = Btn("AboutUsButton", settings, null);
        menu.buttonsPosition = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The four settings positions sit at y = -250, -130, -10 and 110 for i = 0 to 3.
            menu.buttonsPosition[i] = Obj("SettingsPosition" + i, m, -400, -250 + 120 * i);
            // This depends on creation order: child 0 is the settings button and stays visible,
            // while the sound, music and about-us buttons (children 1 to 3) start hidden.
            settings.transform.GetChild(i).gameObject.SetActive(i == 0);
        }
        // In both arrays, index 0 is the on sprite and index 1 the off sprite.
        menu.soundImages = new[] { Spr("SoundOn"), Spr("SoundOff") };
        menu.musicImages = new[] { Spr("MusicOn"), Spr("MusicOff") };

        GameObject map = menu.levelSelection = Img("LevelSelection", canvas, 0, 0, "LevelMapBackground").gameObject;
        BuildLevelMap(map, map.AddComponent<LevelManager>());
        Btn("HomeButton", map, menu.clickOnHomeButton, -450, 300);
        map.SetActive(false);

        GameObject splash = menu.splashScreen = Img("SplashScreen", canvas, 0, 0, "SplashBackground").gameObject;
        menu.logo = Img("Logo", splash, 0, 600).gameObject;
        menu.veges = Img("Veges", splash, -800, -300).gameObject;
        Image bar = Img("LoadingBar", splash, 0, -400);
        bar.fillAmount = 0;
        menu.loadingScreen = bar.gameObject;
        // Index order: logo target, splash away point, veges target, veges away point. The veges
        // start at (-800, -300), the same as their away point.
        menu.splashScreenPositions = new[] { Obj("LogoPosition", splash, 0, 200), Obj("SplashAwayPosition", canvas, 0, -2000),
            Obj("VegesPosition", splash, 0, -300), Obj("VegesAwayPosition", canvas, -800, -300) };
        splash.SetActive(false);

        menu.dialoguePositions = new[] { Obj("DialogueInPosition", canvas), Obj("DialogueOutPosition", canvas, 0, 1000) };
        GameObject Dialogue(string name)
        {
            GameObject panel = Img(name + "Panel", canvas, 0, 0, "DimBackground").gameObject;
            panel.SetActive(false);
            return Img(name + "Dialogue", panel, 0, 1000).gameObject;
        }

        GameObject about = Dialogue("AboutUs");
        aboutUs.onClick.AddListener(() => menu.clickOnAboutUsOrShop(about));
        Txt("AboutUsText", about, "Breakfast Maker: Island Cooking Story, by Melrovik");
        Btn("AboutUsCloseButton", about, () => menu.clickOnCrossOfDialogues(about), 250, 250);
        Btn("RateUsButton", about, () => menu.clickOnLinkButtons(StoreAddress), -100, -150);
        Btn("MoreGamesButton", about, () => menu.clickOnLinkButtons("https://play.google.com/store/search?q=melrovik"), 100, -150);

        GameObject shopDialogue = Dialogue("Shop");
        Btn("ShopButton", m, () => menu.clickOnAboutUsOrShop(shopDialogue), 400, -250);
        Btn("ShopCloseButton", shopDialogue, () => menu.clickOnCrossOfDialogues(shopDialogue), 250, 250);
        BuildShop(shopDialogue);

        GameObject exit = menu.exitDialogue = Dialogue("Exit");
        Txt("ExitText", exit, "Do you want to quit?");
        Btn("PlayOnButton", exit, menu.clickOnPlayOn, -100, -100);
        Btn("QuitButton", exit, menu.clickOnQuitButton, 100, -100);
    }

    static void BuildLevelMap(GameObject map, LevelManager manager)
    {
        manager.scrollView = Img("Scrollbar", map, 500, 0).gameObject;
        manager.scrollView.AddComponent<Scrollbar>();
        manager.ship = new[] { Spr("Ship1"), Spr("Ship2") };
        // One Level component and one truck position per row. A row holds time, customers, target
        // and order count, and anything after the fourth value is an unlock index, so Skip(4) and
        // d.Length - 4 agree.
        manager.level = new Level[Levels.Length];
        manager.animationPositionsOfTruck = new GameObject[Levels.Length];
        for (int i = 0; i < Levels.Length; i++)
        {
            int[] d = Levels[i];
            // The map zigzags in rows of five. For i = 7: 7 / 5 = 1 is odd, so x = (4 - 2) * 200 -
            // 400 = 0 and y = 1 * 200 - 400 = -200.
            float x = ((i / 5) % 2 == 0 ? i % 5 : 4 - i % 5) * 200 - 400, y = (i / 5) * 200 - 400;
            Button button = Btn("Level" + (i + 1), map, null, x, y);
            button.GetComponent<Image>().sprite = Spr("LockedLevel");
            // Each level starts as a disabled button showing the locked-level sprite.
            button.enabled = false;
            Anim(button.gameObject, "Scale Animations", "Tube Animation");
            Level level = manager.level[i] = button.gameObject.AddComponent<Level>();
            level.levelManager = manager;
            level.levelNumber = i + 1;
            level.levelTime = d[0];
            level.totalCustomers = d[1];
            level.targetCustomers = d[2];
            level.numberForGiveData = d[3];
            level.indexesOfUnlockingItem = d.Skip(4).ToArray();
            level.numberOfItemsToUnlockByThisLevel = d.Length - 4;
            // The scroll value runs evenly from 0 at the first level to 1 at the last; with 25
            // levels, i = 12 gives 12 / 24 = 0.5.
            level.valueOfScroll = i / (Levels.Length - 1f);
            level.glow = Img("Glow", button.gameObject).gameObject;
            level.glow.SetActive(false);
            level.starParent = Obj("Stars", button.gameObject, 0, -60);
            level.starsImage = new[] { Img("Star1", level.starParent, -40, 0, "EmptyStar"), Img("Star2", level.starParent, 0, 0, "EmptyStar"),
                Img("Star3", level.starParent, 40, 0, "EmptyStar") };
            // All three entries are the same full-star sprite.
            level.star = new[] { Spr("FullStar"), Spr("FullStar"), Spr("FullStar") };
            level.text = Txt("Text", button.gameObject).gameObject;
            level.text.AddComponent<Outline>();
            level.completeLevelSprite = Spr("CompletedLevel");
            level.unlockLevelSprite = Spr("OpenLevel");
            // Each truck position is 80 above its level button.
            manager.animationPositionsOfTruck[i] = Obj("TruckPosition" + (i + 1), map, x, y + 80);
        }
        // The truck starts at (-400, -320), which is the first level's truck position.
        manager.truck = Img("Truck", map, -400, -320, "Ship1").gameObject;
        // One animation clip per name from "1" to "25".
        Anim(manager.truck, Enumerable.Range(1, 25).Select(n => n.ToString()).ToArray());
    }

    public static Shop BuildShop(GameObject dialogue)
    {
        // Creates the Shop on the dialog with its coins text and four buttons, and returns it. The
        // kitchen uses the return value to give the Shop its GameManager.
        Shop shop = dialogue.AddComponent<Shop>();
        shop.coinsText = Txt("CoinsText", dialogue, "0", 0, 250);
        shop.unlockEverythingButton = Btn("UnlockEverythingButton", dialogue, shop.clickonUnlockAllButton, -150, 50).gameObject;
        Img("UnlockEverythingIcon", shop.unlockEverythingButton);
        shop.removeAdsButton = Btn("RemoveAdsButton", dialogue, shop.clickOnRemoveAdsButton, 150, 50).gameObject;
        Img("RemoveAdsIcon", shop.removeAdsButton);
        Btn("FreeCoinsButton", dialogue, shop.clickOnGetFreeCoins, -150, -150);
        Btn("RestoreButton", dialogue, shop.clickOnRestore, 150, -150);
        return shop;
    }
}
