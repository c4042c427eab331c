using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The kitchen (scene 1) as a player plays it: level start, customers, pans, serving and coins, trash.
public class KitchenTests : GameTest
{
    static string Sprite(string name) { return Get<Image>(name).sprite.name; }

    static int Coins { get { return PlayerPrefs.GetInt(GameConstants.totalCoins); } }

    static void FryEgg() { Drag("Egg1", "Pan1"); Engine.Wait(7); }

    // An egg beaten in the bowl, the bowl poured on Pan1 and cooked: "Bowl(Clone)" on the pan.
    static void CookOmelette()
    {
        Drag("Egg1", "Bowl");
        Engine.Wait(1.5f);
        Drag("Bowl", "Pan1");
        Engine.Wait(7);
    }

    [Fact]
    public void TargetScreenShowsTheLevelAndPlayStartsClockAndCustomers()
    {
        StartLevel(5);
        Assert.Equal("5", Get<Text>("TargetLevelText").text);
        Assert.Equal("4", Get<Text>("TargetTotalCustomersText").text);
        Assert.Equal("3", Get<Text>("TargetCustomersText").text);
        Assert.Equal("130 Seconds", Get<Text>("TargetTimeText").text);
        Engine.Wait(4);
        Assert.False(Find("TargetPanel").activeSelf);
        Assert.Equal("127", Get<Text>("ClockText").text);
        Assert.Equal("1/4", Get<Text>("CustomersEnteredText").text + Get<Text>("CustomersTotalText").text);
        Assert.True(Find("Character1").activeSelf);
    }

    [Fact]
    public void UnlockedItemsAreRestoredAndUnlockEverythingUnlocksAll()
    {
        StartLevel(2); // makes the egg boiler available: it unlocks by itself
        Engine.Wait(1);
        Assert.True(Find("BoilerStation").activeSelf);
        StartLevel(3);
        Assert.True(Find("BoilerStation").activeSelf);
        Assert.False(Find("Pan2").activeSelf);

        PELDERIXInAppPurchases.MarkBoughtForTest(GameConstants.unlockEverythingKey);
        Load(0);
        Tap("ShopButton");
        Tap("UnlockEverythingButton");
        StartLevel(1);
        foreach (string item in new[] { "Pan2", "Toaster", "SmallGrill", "Grill", "CupCakes", "CakePlate", "FruitBowl", "RedBeansPot" })
            Assert.True(Find(item).activeSelf, item);
        Assert.True(Get<Pan>("Pan2").isFree);
    }

    [Fact]
    public void CustomersThinkOrderWaitAndLeaveAngryThenTheNextComes()
    {
        StartLevel(10);
        Engine.Wait(6);
        Assert.True(Find("Thinking1A").activeSelf);
        Engine.Wait(6);
        Customer first = Get<Customer>("Customer1");
        Assert.Equal(first.itemNames[0], Sprite("Order1Item1"));
        Assert.Equal("Body" + (first.customerAppearanceNumber + 1) + "Happy", Sprite("Character1"));
        Engine.Wait(first.customerTime * 0.6f);
        Assert.InRange(Get<Image>("Patience1Fill").fillAmount, 0.3f, 0.5f);
        Assert.EndsWith("Waiting", Sprite("Character1"));
        Assert.Contains(Get<CustomerManager>("GameManager").customers, // from level 10 some also ask for a cake or a cupcake
            c => c.smallOrderBox.activeSelf && (c.smallBoxItemName == "CP" || c.smallBoxItemName == "CC"));
        Engine.Wait(first.customerTime * 0.4f);
        Assert.EndsWith("Angry", Sprite("Character1"));
        Engine.Wait(8);
        Assert.Equal("5", Get<Text>("CustomersEnteredText").text);
        Assert.True(Find("Character1").activeSelf);
    }

    [Fact]
    public void TutorialLevelsOrderTheirOwnDish()
    {
        string[] orders = { "OM", "EGG", "PC", "RB" };
        for (int level = 1; level <= 4; level++)
        {
            StartLevel(level);
            Engine.Wait(12);
            Assert.Equal(new[] { orders[level - 1] }, Get<Customer>("Customer1").itemNames);
        }
    }

    [Fact]
    public void PansCookFriedEggOmelettePancakeAndRedBeans()
    {
        StartLevel(1);
        FryEgg();
        Assert.Equal("FriedEgg", Sprite("Pan1/Egg1(Clone)"));
        Assert.Equal("FE", Get<Egg>("Pan1/Egg1(Clone)").name);
        StartLevel(1);
        CookOmelette();
        Assert.Equal("Omelette", Sprite("Pan1/Bowl(Clone)"));
        Assert.Equal("OM", Get<Omllet>("Pan1/Bowl(Clone)").name);
        StartLevel(3);
        Engine.Wait(1); // the level has made the batter available
        Drag("Batter", "Pan1");
        Engine.Wait(7);
        Assert.Equal("Pancake", Sprite("Pan1/Batter(Clone)"));
        Assert.Equal("PC", Get<PanCake>("Pan1/Batter(Clone)").name);
        StartLevel(4);
        Engine.Wait(1);
        Drag("RedBeans", "Pan1");
        Engine.Wait(7);
        Assert.Equal("CookedRedBeans", Sprite("Pan1/RedBeans(Clone)"));
        Assert.Equal("RB", Get<RedBeans>("Pan1/RedBeans(Clone)").name);
    }

    [Fact]
    public void ServedCustomerLeavesHappyAndTappedCoinsAddCoinsAndScoreAndBringTheNext()
    {
        StartLevel(8);
        Engine.Wait(20);
        int n = System.Array.FindIndex(Get<CustomerManager>("GameManager").customers, c => string.Join(",", c.itemNames) == "OM") + 1;
        Assert.True(n > 0, "no customer ordered an omelette alone");
        CookOmelette();
        Drag("Bowl(Clone)", "Customer" + n);
        Assert.False(Find("Order" + n + "Item1").activeSelf);
        Assert.True(Get<Pan>("Pan1").isFree);
        Engine.Wait(4);
        Assert.EndsWith("Happy", Sprite("Character" + n));
        Assert.False(Find("Character" + n).activeSelf);
        Tap("Coins" + n);
        Engine.Wait(3);
        Assert.Equal("15", Get<Text>("CoinsText").text);
        Assert.Equal(415, Coins);
        Assert.InRange(PlayerPrefs.GetInt(GameConstants.totalScore), 3, 4);
        Assert.Equal("5", Get<Text>("CustomersEnteredText").text);
        Assert.True(Find("Character" + n).activeSelf);

        StartLevel(1); // an order of one dish twice takes it twice
        OrderData.instance.jsonObject = JsonMapper.ToObject("{\"Levels\":[{\"CustomerTime\":60,\"Items\":[\"OM\",\"OM\"]}]}");
        Engine.Wait(8);
        CookOmelette();
        Drag("Bowl(Clone)", "Customer1");
        Drag("Egg2", "Bowl");
        Engine.Wait(1.5f);
        Drag("Bowl", "Pan1");
        Engine.Wait(7);
        Drag("Bowl(Clone)", "Customer1");
        Assert.False(Find("Order1Item1").activeSelf || Find("Order1Item2").activeSelf);
    }

    [Fact]
    public void TrashTakesACookedItemForTenCoins()
    {
        StartLevel(1);
        FryEgg();
        Drag("Egg1(Clone)", "Trash");
        Assert.Null(GameObject.Find("Egg1(Clone)"));
        Assert.True(Get<Pan>("Pan1").isFree);
        Assert.Equal(390, Coins);
        Assert.True(Find("TrashCoinsText").activeSelf);
    }

    [Fact]
    public void DropGoesToStoveThenTableThenTrashThenCustomer()
    {
        // the bowl on Pan1: an egg dropped on both goes on the pan
        StartLevel(1);
        Find("BowlPlace").transform.position = Find("Pan1").transform.position;
        Drag("Egg2", "Pan1");
        Assert.Equal(Find("Pan1"), Get<Egg>("Egg2(Clone)").stoveOccupied);
        Assert.True(Get<Omllet>("Bowl").isAvailabe);

        // the trash on the customer who ordered the omelette: the trash takes it
        StartLevel(1);
        Engine.Wait(12);
        CookOmelette();
        Find("Trash").transform.position = Find("Customer1").transform.position;
        Drag("Bowl(Clone)", "Customer1");
        Assert.Null(GameObject.Find("Bowl(Clone)"));
        Assert.Equal(390, Coins);
        Assert.True(Find("Order1Item1").activeSelf);
    }

    [Fact]
    public void CustomerRefusesWhatItDidNotOrderOrWhatIsBurntAndItGoesBack()
    {
        StartLevel(5); // an omelette left on the pan burns, then the customer who ordered one does not take it
        CookOmelette();
        Engine.Wait(52);
        Assert.Equal("BurntOmelette", Sprite("Bowl(Clone)"));
        int n = System.Array.FindIndex(Get<CustomerManager>("GameManager").customers, c => c.itemNames.Contains("OM")) + 1;
        Assert.True(n > 0, "no customer ordered an omelette");
        Drag("Bowl(Clone)", "Customer" + n);
        Engine.Wait(1);
        Assert.True(Find("Order" + n + "Item1").activeSelf);
        Assert.Equal(Find("Pan1Fade").transform.position, Find("Bowl(Clone)").transform.position);

        StartLevel(1); // the customer wants an omelette, not a fried egg
        Engine.Wait(12);
        FryEgg();
        Drag("Egg1(Clone)", "Customer1");
        Engine.Wait(1);
        Assert.True(Find("Order1Item1").activeSelf);
        Assert.Equal(Find("Pan1Fade").transform.position, Find("Egg1(Clone)").transform.position);
    }

    [Fact]
    public void NothingBurnsBeforeLevel5ButFromLevel5()
    {
        StartLevel(4);
        FryEgg();
        Engine.Wait(55);
        Assert.Equal("FriedEgg", Sprite("Egg1(Clone)"));
        Assert.False(Get<Egg>("Egg1(Clone)").isBurnt);

        StartLevel(5);
        FryEgg();
        Engine.Wait(55);
        Assert.Equal("BurntEgg", Sprite("Egg1(Clone)"));
        Assert.True(Get<Egg>("Egg1(Clone)").isBurnt);
        Drag("Egg1(Clone)", "Trash"); // burnt: thrown away, 10 coins off
        Assert.Null(GameObject.Find("Egg1(Clone)"));
        Assert.Equal(390, Coins);
    }

    [Fact]
    public void TrashDoesNotTakeARawEgg()
    {
        StartLevel(1);
        Drag("Egg1", "Trash");
        Engine.Wait(1);
        Assert.True(Find("Egg1").activeSelf);
        Assert.Equal(Find("Egg1Place").transform.position, Find("Egg1").transform.position);
        Assert.Equal(400, Coins);
    }
}
