/*
 * Uses the kitchen stations through drags and taps, then checks three things. These are the
 * sprites of each cooking stage, the customers' item codes and order slots, and the stations' free
 * flags. A station becomes usable either through Buy with coins or by starting after unlock
 * everything has been granted in the shop. Orders come from Random, so tests that check item names
 * rely on what a level produces or seed it first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The kitchen's other stations as a player uses them: toaster, small grill and grill, egg boiler and container,
// coffee machines and juicer, fruit, cake and cupcakes. The customers' orders are those seed 1 gives.
public class StationTests : GameTest
{
    static string Sprite(string name) { return Get<Image>(name).sprite.name; }

    /// <summary>
    /// itemNames and smallBoxItemName hold order codes such as "B" or "CP".
    /// </summary>
    static Customer Customer(int n) { return Get<Customer>("Customer" + n); }

    // A lock the level has made available, bought with coins.
    static void Buy(string lockName)
    {
        // Waits 1 s for the unlock panel and 1 s after OK for the purchase to apply.
        Tap(lockName);
        Engine.Wait(1);
        Tap("UnlockOkButton");
        Engine.Wait(1);
    }

    // The shop's "unlock everything", bought (a test marks it paid), as a player who owns it starts a level.
    static void StartLevelWithEverythingUnlocked(int n)
    {
        // Marking the purchase paid is not enough: the shop button must be tapped in scene 0 so
        // the unlock flag is saved before the level starts.
        PELDERIXInAppPurchases.MarkBoughtForTest(GameConstants.unlockEverythingKey);
        Load(0);
        Tap("ShopButton");
        Tap("UnlockEverythingButton");
        StartLevel(n);
        Engine.Wait(1);
    }

    // The eggs under an object (the container, or BoilerEggs: those in the boiler).
    static List<GameObject> Eggs(string name)
    {
        var eggs = new List<GameObject>();
        Transform t = Find(name).transform;
        // Only direct children carrying an Egg component are counted.
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).GetComponent<Egg>() != null) eggs.Add(t.GetChild(i).gameObject);
        return eggs;
    }

    /// <summary>
    /// The bread is Toast after 4 s and is served for customer 3's only order, "B". That hides the
    /// slot and frees the toaster. Bread left in Toaster2 for 55 s turns BurntToast and is flagged
    /// burnt.
    /// </summary>
    [Fact]
    public void ToasterToastsBreadThatIsServedAndBurnsItIfLeft()
    {
        StartLevel(8); // makes the toaster available for 30 coins
        Engine.Wait(1);
        Buy("ToasterLock");
        Assert.Equal(370, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Drag("Bread", "Toaster1");
        Assert.Equal("BreadInToaster", Sprite("Toaster1/Bread(Clone)"));
        Engine.Wait(4);
        Assert.Equal("Toast", Sprite("Toaster1/Bread(Clone)"));
        Engine.Wait(18);
        Assert.Equal(new[] { "B" }, Customer(3).itemNames);
        Drag("Bread(Clone)", "Customer3");
        Assert.False(Find("Order3Item1").activeSelf);
        Assert.True(Get<Toaster>("Toaster1").isFree);

        Drag("Bread", "Toaster2");
        Engine.Wait(55);
        Assert.Equal("BurntToast", Sprite("Toaster2/Bread(Clone)"));
        Assert.True(Get<Bread>("Toaster2/Bread(Clone)").isBurnt);
    }

    [Fact]
    public void GrillsCookVegetablesAndMeatThatAreServedAndBurnThemIfLeft()
    {
        StartLevelWithEverythingUnlocked(20);
        Drag("Tomato", "SmallGrill");
        Drag("Bacon", "Grill");
        Engine.Wait(6);
        Assert.Equal("GrilledTomato", Sprite("SmallGrill/Tomato(Clone)"));
        Assert.Equal("GrilledBacon", Sprite("Grill/Bacon(Clone)"));
        Engine.Wait(17);
        Assert.Equal(new[] { "BC", "EGG", "T" }, Customer(3).itemNames);
        Drag("Tomato(Clone)", "Customer3");
        Drag("Bacon(Clone)", "Customer3");
        // Slots 1 to 3 follow the order BC, EGG, T; serving T and BC leaves only slot 2 showing.
        Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(j => Find("Order3Item" + j).activeSelf));
        Assert.True(Get<SmallGrill>("SmallGrill").isFree && Get<Grill>("Grill").isFree);

        Drag("Onion", "SmallGrill");
        Drag("Sausages", "Grill");
        Engine.Wait(56);
        Assert.Equal("BurntOnion", Sprite("SmallGrill/Onion(Clone)"));
        Assert.Equal("BurntSausages", Sprite("Grill/Sausages(Clone)"));
        Assert.True(Get<Sausages>("Sausages(Clone)").isBurnt);
    }

    /// <summary>
    /// Two eggs and a tap close the lid. After 6 s the lid is open, both eggs are in the container
    /// and the boiler is empty. Serving one clears customer 1's slot and frees its container place.
    /// </summary>
    [Fact]
    public void BoiledEggsGoToTheContainerAndAreServedFromIt()
    {
        StartLevel(2); // makes the egg boiler available; its customers order boiled eggs
        Engine.Wait(1);
        Drag("Egg1", "Boiler");
        Drag("Egg2", "Boiler");
        Tap("Boiler");
        Assert.Equal("LidClosed", Sprite("BoilerLid"));
        Engine.Wait(6);
        Assert.Equal("LidOpen", Sprite("BoilerLid"));
        Assert.Equal(2, Eggs("EggContainer").Count);
        Assert.Empty(Eggs("BoilerEggs"));
        Engine.Wait(5);
        Assert.Equal(new[] { "EGG" }, Customer(1).itemNames);
        GameObject egg = Eggs("EggContainer")[0];
        // The place is read before the drag so the same slot can be checked as released
        // afterwards.
        int place = egg.GetComponent<Egg>().containerPlaceNumber;
        Assert.True(Engine.Drag(egg, Find("Customer1")));
        Engine.Frame();
        Assert.False(Find("Order1Item1").activeSelf);
        Assert.Single(Eggs("EggContainer"));
        Assert.True(Get<EggContainer>("EggContainer").isPoistionFree[place]);
    }

    /// <summary>
    /// The first coffee cup hides when served, reappears 1 s later and becomes movable 5 s after
    /// that. On level 24 with seed 1, the juicer clears only the "J" slot of a J and PC order.
    /// </summary>
    [Fact]
    public void DrinksArePouredServedAndTheCupRefills()
    {
        StartLevel(12);
        Engine.Wait(24);
        Assert.Equal("C", Get<Coffee>("Coffee1").name);
        Assert.InRange(Get<Image>("Coffee1Drink").fillAmount, 0.9f, 1f);
        Assert.Equal(new[] { "C" }, Customer(3).itemNames);
        Drag("Coffee1", "Customer3");
        Assert.False(Find("Order3Item1").activeSelf);
        Assert.False(Find("Coffee1Cup").activeSelf);
        Engine.Wait(1);
        Assert.True(Find("Coffee1Cup").activeSelf);
        Assert.False(Get<Coffee>("Coffee1").isMoveAble);
        Engine.Wait(5);
        Assert.True(Get<Coffee>("Coffee1").isMoveAble);

        Random.InitState(1); // the orders of a first play
        StartLevel(24);
        Engine.Wait(24);
        Assert.Equal(new[] { "J", "PC" }, Customer(3).itemNames);
        Drag("Juicer", "Customer3");
        Assert.False(Find("Order3Item1").activeSelf);
        Assert.True(Find("Order3Item2").activeSelf);
    }

    /// <summary>
    /// Fruit clears customer 3's first slot. The cake and cupcake trays each empty out, show a
    /// clock and are full again 11 s later.
    /// </summary>
    [Fact]
    public void FruitIsServedAndCakeAndCupCakesReloadOnTheirClocks()
    {
        StartLevelWithEverythingUnlocked(24);
        Engine.Wait(25);
        Assert.Equal("FR", Customer(3).itemNames[0]);
        Drag("Fruit", "Customer3");
        Assert.False(Find("Order3Item1").activeSelf);

        // three bites of cake to the trash: the plate is empty until its clock has run
        Assert.Equal("CP", Customer(1).smallBoxItemName);
        for (int i = 1; i <= 3; i++)
        {
            Drag("Cake", "Trash");
            Engine.Wait(1);
        }
        Assert.Equal("CakeBitten3", Sprite("CakePlate"));
        Assert.True(Find("CakeClock").activeSelf);
        // This drag happens while the cake clock runs, and customer 1's CP order must survive it.
        Engine.Drag(Find("Cake"), Find("Customer1"));
        Engine.Wait(1);
        Assert.Equal("CP", Customer(1).smallBoxItemName);
        Engine.Wait(11);
        Assert.Equal("Cake", Sprite("CakePlate"));
        Drag("Cake", "Customer1");
        Assert.False(Find("SmallOrderBox1").activeSelf);
        Engine.Wait(1);
        Assert.Equal("CakeBitten1", Sprite("CakePlate"));

        // a cupcake served and the two others thrown away: the tray fills again on its clock
        GameObject[] cupCakes = { Find("CupCake1"), Find("CupCake2"), Find("CupCake3") };
        Assert.Equal("CC", Customer(2).smallBoxItemName);
        Drag("CupCake1", "Customer2");
        Assert.False(Find("SmallOrderBox2").activeSelf);
        Drag("CupCake2", "Trash");
        Engine.Wait(1);
        Drag("CupCake3", "Trash");
        Engine.Wait(1);
        Assert.True(Find("CupCakeClock").activeSelf);
        // No cupcake is active while the clock runs; after 11 s all three must be back and the
        // clock hidden.
        Assert.DoesNotContain(cupCakes, c => c.activeSelf);
        Engine.Wait(11);
        Assert.All(cupCakes, c => Assert.True(c.activeSelf));
        Assert.False(Find("CupCakeClock").activeSelf);
    }

    /// <summary>
    /// Once each station holds cooked food, a second item dropped on it makes no copy, and the
    /// onion stays at its basket.
    /// </summary>
    [Fact]
    public void BusyStationTakesNoSecondItem()
    {
        StartLevelWithEverythingUnlocked(16);
        Drag("Bread", "Toaster1");
        Drag("Tomato", "SmallGrill");
        Drag("Bacon", "Grill");
        Engine.Wait(6); // cooked, still on the stations
        Drag("Bread", "Toaster1");
        Drag("Onion", "SmallGrill");
        Drag("Sausages", "Grill");
        Engine.Wait(1);
        // No bread appears in Toaster2 either, since the drop targeted the busy Toaster1.
        Assert.Null(GameObject.Find("Toaster2/Bread(Clone)"));
        Assert.Null(GameObject.Find("Onion(Clone)"));
        Assert.Null(GameObject.Find("Sausages(Clone)"));
        Assert.Equal(Find("OnionBasket").transform.position, Find("Onion").transform.position);
    }

    /// <summary>
    /// Bread on the locked toaster and a cupcake to customer 2 change nothing until their locks are
    /// bought. The second coffee cup stays hidden until Coffee2Lock is bought; then it becomes
    /// movable and is named "C".
    /// </summary>
    [Fact]
    public void LockedStationOrItemTakesNothingUntilUnlocked()
    {
        StartLevel(8); // the toaster is shown with its lock
        Engine.Wait(1);
        Drag("Bread", "Toaster1");
        Assert.Null(GameObject.Find("Bread(Clone)"));
        Engine.Wait(1);
        Buy("ToasterLock");
        Drag("Bread", "Toaster1");
        Assert.NotNull(GameObject.Find("Toaster1/Bread(Clone)"));

        Random.InitState(1);
        StartLevel(10); // the cupcakes are shown with their lock; customer 2 asks for one
        Engine.Wait(33);
        Assert.Equal("CC", Customer(2).smallBoxItemName);
        Drag("CupCake1", "Customer2");
        Assert.Equal("CC", Customer(2).smallBoxItemName);
        Buy("CupCakesLock");
        Drag("CupCake1", "Customer2");
        Assert.False(Find("SmallOrderBox2").activeSelf);

        StartLevel(11); // the second coffee machine pours only once bought
        Engine.Wait(7);
        Assert.False(Find("Coffee2Cup").activeSelf);
        Buy("Coffee2Lock");
        Engine.Wait(5);
        Assert.True(Get<Coffee>("Coffee2").isMoveAble);
        Assert.Equal("C", Get<Coffee>("Coffee2").name);
    }

    /// <summary>
    /// The boiler refuses eggs while boiling and holds three at most. Eggs the three-place
    /// container cannot take stay in the boiler and move over one per serve.
    /// </summary>
    [Fact]
    public void BoilerTakesThreeEggsNoneWhileBoilingAndKeepsThoseTheFullContainerCannotTake()
    {
        StartLevel(2);
        Engine.Wait(1);
        Drag("Egg1", "Boiler");
        Drag("Egg2", "Boiler");
        Tap("Boiler");
        Drag("Egg3", "Boiler");
        Assert.True(Find("Egg3").activeSelf);
        Engine.Wait(6);
        Assert.Equal(2, Eggs("EggContainer").Count);
        Drag("Egg3", "Boiler"); // the tray is empty: it fills again on its clock
        // The 11.5 s lets eggs 1 and 2 reappear in the tray before they are dragged again.
        Engine.Wait(11.5f);
        Drag("Egg1", "Boiler");
        Drag("Egg2", "Boiler");
        Assert.Equal(3, Eggs("BoilerEggs").Count);
        Drag("Egg3", "Boiler");
        Assert.Equal(3, Eggs("BoilerEggs").Count);
        Assert.True(Find("Egg3").activeSelf);

        Tap("Boiler");
        Engine.Wait(6);
        Assert.Equal(3, Eggs("EggContainer").Count);
        // Two eggs were already in the container, so only one of the three new ones fits and two
        // wait in the boiler.
        Assert.Equal(2, Eggs("BoilerEggs").Count);
        for (int n = 1; n <= 2; n++) // each egg served makes room for one from the boiler
        {
            Assert.True(Engine.Drag(Eggs("EggContainer")[0], Find("Customer" + n)));
            Engine.Wait(1);
            Assert.Equal(3, Eggs("EggContainer").Count);
            Assert.Equal(2 - n, Eggs("BoilerEggs").Count);
        }

        Drag("Egg3", "Boiler"); // the empty boiler takes three eggs again
        Engine.Wait(11.5f);
        Drag("Egg1", "Boiler");
        Drag("Egg2", "Boiler");
        Assert.Equal(3, Eggs("BoilerEggs").Count);
    }
}
