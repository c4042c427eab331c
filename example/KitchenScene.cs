/*
 * Builds the kitchen scene in code. Build makes the camera, canvas and drag layer, then puts every
 * manager on one GameManager object and gives each one the GameManager. It then creates the HUD,
 * the customers, the stations and their items, the trash, the dialogs, the pirates, the locks and
 * the tutorial objects, and stores each piece in a manager's fields. The static camera, drag
 * layer, TableManager and StoveManager are set near the start of Build, because the local helpers
 * and Stove read them. Locked stations are created hidden or greyed out. The order of
 * objectsToUnlock must match the unlock indexes in MenuScene.Levels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// Scene 1, the kitchen, as the editor would have saved it: the managers on one GameManager object, four customers,
// the stations and their items, the locks, the HUD and the dialogs. Stations, items, customers and the trash have
// 100x100 colliders and sit 300 apart (rows y = 600 customers, 300 stoves, 0, -300, -600, -900), so only a drag
// (which drops an item 20 above its target) makes two of them overlap.
//
// UnlockingItemManager.objectsToUnlock, the list a level's indexesOfUnlockingItem point into (price 0: unlocked as
// soon as a level makes it available; else the player buys it by tapping its lock):
//   0 BoilerLock (egg boiler and container)   1 BatterLock (pancake batter)   2 RedBeansLock
//   3 Pan2Lock (second pan, 30)   4 ToasterLock (toaster and bread, 30)   5 Coffee2Lock (second coffee machine, 20)
//   6 OnionLock  7 TomatoLock  8 BrocolyLock  9 SmallGrillLock (60)  10 BaconLock  11 SausagesLock  12 GrillLock (60)
//   13 FruitLock  14 CupCakesLock (40)  15 CakeLock (50)
// Always there: Pan1, the eggs, the omelette bowl, the first coffee machine and the juicer.
public static class KitchenScene
{
    /// <summary>
    /// Set in Build and given to every draggable item as camera and to every drink as mainCamera.
    /// </summary>
    static Camera cam;
    /// <summary>
    /// Given to every draggable item as newParent and to every drink as parent.
    /// </summary>
    static GameObject drag;
    /// <summary>
    /// Given to every item and drink as tableManager; it also holds the omelette bowl directly in
    /// table.omllet.
    /// </summary>
    static TableManager table;
    /// <summary>
    /// Stove&lt;T&gt; reads this field for every station it builds, so Build must assign it before
    /// the first Stove or Pan call.
    /// </summary>
    static StoveManager stoves;

    public static void Build()
    {
        // Shared comes from SceneKit and runs before anything else is created in this scene.
        Shared();
        cam = Obj("Main Camera", null).AddComponent<Camera>();
        GameObject canvas = Obj("Canvas", null);
        drag = Obj("DragLayer", canvas);
        GameObject g = Obj("GameManager", null);
        GameManager gm = g.AddComponent<GameManager>();
        stoves = gm.stoveManager = g.AddComponent<StoveManager>();
        table = gm.tableManager = g.AddComponent<TableManager>();
        CustomerManager customers = gm.customerManager = g.AddComponent<CustomerManager>();
        UiManager ui = gm.uiManager = g.AddComponent<UiManager>();
        UnlockingItemManager unlocks = gm.unlockingItemManager = g.AddComponent<UnlockingItemManager>();
        CoffeeManager coffees = gm.coffeeManager = g.AddComponent<CoffeeManager>();
        JuiceManager juices = gm.juicerManager = g.AddComponent<JuiceManager>();
        GameComplete complete = gm.gameComplete = g.AddComponent<GameComplete>();
        PirateManager pirates = gm.pirateManager = g.AddComponent<PirateManager>();
        // EggManager, CupCakeManager and CoinsAnimationManager have no field on GameManager. They
        // are reached only through the eggs, cupcakes and coin piles wired to them further down.
        EggManager eggs = g.AddComponent<EggManager>();
        CupCakeManager cupCakes = g.AddComponent<CupCakeManager>();
        CoinsAnimationManager coinsManager = g.AddComponent<CoinsAnimationManager>();
        // Each chained assignment runs right to left, so every listed manager field ends up
        // holding the same GameManager.
        stoves.gameManager = table.gameManager = customers.gameManager = ui.gameManager = unlocks.gameManager = gm;
        coffees.gameManager = juices.gameManager = complete.gameManager = pirates.gameManager = gm;
        eggs.gameManager = cupCakes.gameManager = coinsManager.gameManager = gm;

        // HUD: clock (with the stop-time power-up), coins, customers counter, pause, recipe book, ad button
        GameObject hud = Obj("Hud", canvas, 0, 900);
        // The HUD sits at y = 900. Clock, coins bar, customer counter, stop-time, book, pause and
        // ad buttons are spread along x from -600 to 750 within it.
        Timer timer = ui.clock = Img("Clock", hud, -600, 0).gameObject.AddComponent<Timer>();
        timer.uiManager = ui;
        timer.clockText = Txt("ClockText", timer.gameObject, "0");
        Coins coinsUi = ui.coins = Img("CoinsBar", hud, -300, 0).gameObject.AddComponent<Coins>();
        coinsUi.uiManager = ui;
        coinsUi.coinsText = Txt("CoinsText", coinsUi.gameObject, "0");
        // This one Animation on the coins bar is handed to all four CoinsAnimation components
        // below as coinsAnimation, so every customer's coins play the same bar animation.
        Animation coinsBarAnimation = Anim(coinsUi.gameObject, "CoinsAdded");
        ui.score = Obj("Score", hud).AddComponent<Score>();
        CustomerUI counter = ui.customerUI = Img("CustomerCounter", hud, 0, 0).gameObject.AddComponent<CustomerUI>();
        counter.uiManager = ui;
        counter.customerEnterText = Txt("CustomersEnteredText", counter.gameObject, "0", -30);
        counter.customerTotalText = Txt("CustomersTotalText", counter.gameObject, "/0", 30);
        Btn("StopTimeButton", hud, () => timer.stopTimeButtonPressed(30), 300, 0);
        // The button is created without a handler because PauseScript does not exist yet; the
        // listener is added once the script is on the button's object. The book button below is
        // built the same way.
        Button pauseButton = Btn("PauseButton", hud, null, 600, 0);
        PauseScript pause = pauseButton.gameObject.AddComponent<PauseScript>();
        pauseButton.onClick.AddListener(pause.clickOnPauseButton);
        Button bookButton = Btn("BookButton", hud, null, 450, 0);
        Book book = bookButton.gameObject.AddComponent<Book>();
        bookButton.onClick.AddListener(book.clickOnBookButton);
        // The ad button's handler is set at creation. GameManager keeps the Animation returned by
        // Anim, not the Button.
        gm.adButton = Anim(Btn("AdButton", hud, gm.clickOnAdButton, 750, 0).gameObject, "AdButtonShake");

        // Customers: the Customer (and its collider) stays where a customer stands; the character walks in and out
        GameObject row = Obj("Customers", canvas, 0, 600);
        // Both arrays have four entries. Customer i and coinsAnimation[i] share customerNumber i,
        // which ties each customer to its own coin pile.
        customers.customers = new Customer[4];
        coinsManager.coinsAnimation = new CoinsAnimation[4];
        for (int i = 0; i < 4; i++)
        {
            string n = (i + 1).ToString();
            // The columns sit at x = -450 + 300i, giving -450, -150, 150 and 450 for i = 0 to 3.
            // The pirate positions use the same columns.
            GameObject c = Obj("Customer" + n, row, -450 + 300 * i, 0);
            Box(c, 100, 100);
            Customer cu = customers.customers[i] = c.AddComponent<Customer>();
            cu.customerManager = customers;
            cu.customerNumber = i;
            cu.timeToEnter = cu.timeToLeave = 1.5f;
            // Index 0 is the start point 1500 to the left, index 1 the standing spot at the
            // customer itself, and index 2 the leave point 1500 to the right. The character is
            // created at the start point's offset.
            cu.customersPositions = new[] { Obj("Customer" + n + "Start", c, -1500), Obj("Customer" + n + "Stand", c), Obj("Customer" + n + "Leave", c, 1500) };
            cu.character = Img("Character" + n, c, -1500, 0, "Body1Happy");
            // The character stays inactive until the customer logic turns it on.
            cu.character.gameObject.SetActive(false);
            // Each of the five expression arrays holds one body's sprites in the order Faces
            // builds them: happy, waiting, angry.
            cu.expressionOfcharacter1 = Faces(1);
            cu.expressionOfcharacter2 = Faces(2);
            cu.expressionOfcharacter3 = Faces(3);
            cu.expressionOfcharacter4 = Faces(4);
            cu.expressionOfcharacter5 = Faces(5);
            cu.bigOrderBox = Img("OrderBox" + n, c, 0, 180, "OrderBox").gameObject;
            // For j = 1 to 3, x = -160 + 80j gives three slots at -80, 0 and 80 inside the big
            // box. The small box below gets a single slot at 0.
            for (int j = 1; j <= 3; j++) Slot("Order" + n + "Item" + j, cu.bigOrderBox, -160 + 80 * j);
            cu.bigOrderBox.SetActive(false);
            cu.smallOrderBox = Img("SmallOrderBox" + n, c, 130, 180, "SmallOrderBox").gameObject;
            Slot("SmallOrder" + n + "Item", cu.smallOrderBox, 0);
            cu.smallOrderBox.SetActive(false);
            // The patience bar sits 100 to the right of the customer. The fill, the emoji and the
            // two emoji positions are its children, so hiding the bar hides all of them.
            cu.patiencBar = Img("Patience" + n, c, 100, 0, "PatienceBar");
            GameObject bar = cu.patiencBar.gameObject;
            Img("Patience" + n + "Fill", bar, 0, 0, "PatienceFill");
            cu.emoji = Img("Emoji" + n, bar, 0, 60).gameObject;
            // Index 0 is the top point and index 1 the bottom. The emoji is created at the top
            // one.
            cu.emojiPositions = new[] { Obj("Emoji" + n + "Top", bar, 0, 60), Obj("Emoji" + n + "Bottom", bar, 0, -60) };
            bar.SetActive(false);
            // Two thinking texts at x = -20 and 20, 180 above the customer, level with the order
            // boxes. Both start hidden.
            cu.thinking = new[] { Txt("Thinking" + n + "A", c, "", -20, 180), Txt("Thinking" + n + "B", c, "", 20, 180) };
            foreach (Text t in cu.thinking) t.gameObject.SetActive(false);

            GameObject coins = cu.coins = Obj("Coins" + n, c, 0, -130); // nothing drawn but the pile: a pirate takes it
            CoinsAnimation ca = coinsManager.coinsAnimation[i] = coins.AddComponent<CoinsAnimation>();
            ca.coinsAnimationManager = coinsManager;
            ca.customerNumber = i;
            ca.waitTime = 1.9f; // the coins wait for the customer to have left (timeToLeave + 0.1 s) before the next one comes,
                                // and are counted before GameManager's end-of-level check 2 s after the tap
            ca.coins = Img("Coins" + n + "Pile", coins, 0, 0, "CoinsPile").gameObject;
            // The coins object holds the CoinsThrown animation, while the pile image is a child
            // below it. The whole coins object stays inactive until it is used.
            ca.coinAnimation = Anim(coins, "CoinsThrown");
            ca.coinsAnimation = coinsBarAnimation;
            ca.coinsParticles = Particles("Coins" + n + "Particles", coins);
            coins.SetActive(false);
        }

        // Pans, toaster, small grill, grill (the locked ones hidden and not free until a level makes them available)
        Pan pan1 = Pan("Pan1", canvas, -750, true), pan2 = Pan("Pan2", canvas, -450, false);
        stoves.pans = new[] { pan1, pan2 };
        // The toaster stand at (0, 300) holds both toasters and the bread basket, so hiding it at
        // the end of this block hides all of them. ToasterLock reveals this stand.
        GameObject toaster = Img("Toaster", canvas, 0, 300, "ToasterStand").gameObject;
        toaster.tag = "Toaster";
        stoves.toaters = new Toaster[2];
        for (int i = 0; i < 2; i++)
        {
            // The two toasters sit at x = -150 and 150 within the stand and start not free.
            Toaster t = stoves.toaters[i] = Stove<Toaster>("Toaster" + (i + 1), toaster, -150 + 300 * i, 0, false);
            // Slice points in index order: 30 below the toaster centre, 30 above it and 60 above
            // it.
            t.slicePositions = new[] { Obj(t.name + "In", t.gameObject, 0, -30).transform, Obj(t.name + "Up", t.gameObject, 0, 30).transform, Obj(t.name + "Top", t.gameObject, 0, 60).transform };
            t.rawSlice = Spr("BreadInToaster");
            // Each pair holds the slice sprite first and its drag sprite second; the burnt pair
            // follows the same order.
            t.sliceCook = Sprs("Toast", "ToastDrag");
            t.sliceBurnt = Sprs("BurntToast", "BurntToastDrag");
        }
        // The basket is a child of the stand placed 600 lower, so the bread appears in a lower row
        // but is still hidden and revealed with the stand.
        GameObject basket = Img("BreadBasket", toaster, 150, -600).gameObject;
        Bread bread = Item<Bread>("Bread", basket, "Bread");
        bread.tableManager = table; bread.newParent = drag; bread.oldParent = bread.originalPosition = basket; bread.camera = cam;
        bread.dragImage = Spr("BreadDrag");
        bread.isAvailabe = bread.isMovalbe = true;
        toaster.SetActive(false);

        // The small grill and grill share the y = 300 row with the pans. They are not free and
        // start hidden until SmallGrillLock and GrillLock reveal them.
        SmallGrill smallGrill = Stove<SmallGrill>("SmallGrill", canvas, 450, 300, false);
        smallGrill.onionCook = Spr("GrilledOnion"); smallGrill.onionBurnt = Spr("BurntOnion");
        smallGrill.tomatoCook = Spr("GrilledTomato"); smallGrill.tomatoBurnt = Spr("BurntTomato");
        smallGrill.brocolyCook = Spr("GrilledBrocoly"); smallGrill.brocolyBurnt = Spr("BurntBrocoly");
        stoves.smallGrills = new[] { smallGrill };
        smallGrill.gameObject.SetActive(false);
        Grill grill = Stove<Grill>("Grill", canvas, 750, 300, false);
        grill.baconCook = Spr("GrilledBacon"); grill.baconBurnt = Spr("BurntBacon");
        grill.sausagesCook = Spr("GrilledSausages"); grill.sausagesBurnt = Spr("BurntSausages");
        stoves.grills = new[] { grill };
        grill.gameObject.SetActive(false);

        // Egg boiler and the container the boiled eggs go to
        GameObject boilerStation = Img("BoilerStation", canvas, -600, 0).gameObject;
        // The boiler itself is free, but its station is hidden until BoilerLock reveals it.
        EggBoiler boiler = stoves.eggBoiler = Stove<EggBoiler>("Boiler", boilerStation, -150, 0, true);
        // With integer division, x = -40, 0 and 40 give x / 40 + 2 = 1, 2 and 3, so the positions
        // are named BoilerPosition1 to BoilerPosition3 from left to right.
        boiler.positionsinBoiler = new[] { -40, 0, 40 }.Select(x => Obj("BoilerPosition" + (x / 40 + 2), boiler.gameObject, x, 0).transform).ToArray();
        // One flag per boiler position, matched by index, so both arrays must keep the same
        // length.
        boiler.isPositionsFreeInBoiler = new[] { true, true, true };
        boiler.parentForEggs = Obj("BoilerEggs", boiler.gameObject).transform;
        boiler.boilerLidImage = Img("BoilerLid", boiler.gameObject, 0, 50, "LidOpen");
        // Index 0 is the closed lid and index 1 the open one. The lid image starts on the open
        // sprite.
        boiler.boilerLid = Sprs("LidClosed", "LidOpen");
        boiler.eggInTray = Spr("EggInBoiler");
        EggContainer container = gm.eggContainer = Img("EggContainer", boilerStation, 150, 0).gameObject.AddComponent<EggContainer>();
        container.gameManager = gm;
        // The same naming rule with a step of 80: x = -80, 0 and 80 give ContainerPosition1 to
        // ContainerPosition3. Each one has a free flag at the same index below.
        container.positionsInContainer = new[] { -80, 0, 80 }.Select(x => Obj("ContainerPosition" + (x / 80 + 2), container.gameObject, x, 0).transform).ToArray();
        container.isPoistionFree = new[] { true, true, true };
        boilerStation.SetActive(false);

        // Eggs, omelette bowl, pancake batter, red beans
        GameObject tray = Img("EggTray", canvas, -700, -300).gameObject;
        eggs.eggs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The egg places sit at x = -100, 0 and 100 on the tray. Each egg's place is both its
            // oldParent and its originalPosition.
            GameObject spot = Obj("Egg" + (i + 1) + "Place", tray, -100 + 100 * i, 0);
            Egg e = Item<Egg>("Egg" + (i + 1), spot, "Egg");
            e.tableManager = table; e.newParent = drag; e.oldParent = e.originalPosition = spot; e.camera = cam;
            e.eggManager = eggs;
            e.dragImage = Spr("EggDrag");
            e.dragEndImage = Spr("Egg");
            e.isAvailabe = e.isMovalbe = true;
            eggs.eggs[i] = e.gameObject;
        }
        // The reload clock and its green bar go to the EggManager through the out parameter. Like
        // the particles, the clock starts inactive.
        eggs.clock = Clock("EggClock", tray, out eggs.greenBarOfClock);
        eggs.particles = Particles("EggParticles", tray);

        GameObject bowlPlace = Obj("BowlPlace", canvas, -150, 0);
        Omllet bowl = table.omllet = Item<Omllet>("Bowl", bowlPlace, "EmptyBowl");
        bowl.tableManager = table; bowl.newParent = drag; bowl.oldParent = bowl.originalPosition = bowlPlace; bowl.camera = cam;
        // The bowl starts empty. It is always available but, unlike the other items, is never
        // marked movable here.
        bowl.isAvailabe = bowl.isEmptyBowl = true;
        // emptyBowl and dragEndImage are the same sprite.
        bowl.emptyBowl = bowl.dragEndImage = Spr("EmptyBowl");
        bowl.omelletEgg = Spr("EggInBowl");
        bowl.omelletAnimation = Sprs("Beating1", "Beating2");
        bowl.omelletReady = Spr("OmeletteMix");
        bowl.dragImage = Spr("OmeletteMixDrag");
        bowl.omelletPosition = new[] { Obj("BowlPosition1", bowl.gameObject, 0, 10).transform, Obj("BowlPosition2", bowl.gameObject, 0, 0).transform };
        bowl.beater = Img("Beater", bowl.gameObject, 30, 30).transform;
        // The beater is created at BeaterPosition1's offset (30, 30). BeaterPosition2 mirrors it
        // at (-30, 30).
        bowl.beaterPositions = new[] { Obj("BeaterPosition1", bowl.gameObject, 30, 30).transform, Obj("BeaterPosition2", bowl.gameObject, -30, 30).transform };
        bowl.fadeImage = Img("BowlFade", bowl.gameObject, 0, 0, "Beating1");
        // The fade image starts fully transparent, with alpha 0.
        bowl.fadeImage.color = new Color(1, 1, 1, 0);

        GameObject batterBowl = Img("BatterBowl", canvas, -450, -300).gameObject;
        PanCake batter = Item<PanCake>("Batter", batterBowl, "Batter");
        batter.tableManager = table; batter.newParent = drag; batter.oldParent = batter.originalPosition = batterBowl; batter.camera = cam;
        batter.dragImage = Spr("BatterSpoon");
        batter.dragEndImage = Spr("EmptySpoon");
        // These two sprites are for the batter bowl itself: an empty bowl for the drag and a full
        // bowl for when it ends.
        batter.parentDragImage = Spr("BatterBowlEmpty");
        batter.parentDragEndImage = Spr("BatterBowl");
        // The batter and the red beans below both start full, available and movable. Their
        // containers are hidden until BatterLock and RedBeansLock reveal them.
        batter.isAvailabe = batter.isMovalbe = batter.isFull = true;
        batterBowl.SetActive(false);
        GameObject beansPot = Img("RedBeansPot", canvas, -150, -300).gameObject;
        RedBeans beans = Item<RedBeans>("RedBeans", beansPot, "RedBeans");
        beans.tableManager = table; beans.newParent = drag; beans.oldParent = beans.originalPosition = beansPot; beans.camera = cam;
        beans.dragImage = Spr("RedBeansSpoon");
        beans.dragEndImage = Spr("EmptySpoon");
        beans.isAvailabe = beans.isMovalbe = beans.isFull = true;
        beansPot.SetActive(false);

        // Vegetables for the small grill, bacon and sausages for the grill (movable once a level unlocks them)
        GameObject Fry<T>(string name, float x, float y) where T : FryItems
        {
            GameObject place = Img(name + "Basket", canvas, x, y).gameObject;
            T f = Item<T>(name, place, name);
            f.tableManager = table; f.newParent = drag; f.oldParent = f.originalPosition = place; f.camera = cam;
            f.dragImage = Spr(name + "Drag");
            Anim(f.gameObject, "Sizzle");
            place.SetActive(false);
            return f.gameObject;
        }
        // The same as Fry but for GrillItems, with the holder named name + "Plate" instead of
        // "Basket".
        GameObject GrillItem<T>(string name, float x, float y) where T : GrillItems
        {
            GameObject place = Img(name + "Plate", canvas, x, y).gameObject;
            T f = Item<T>(name, place, name);
            f.tableManager = table; f.newParent = drag; f.oldParent = f.originalPosition = place; f.camera = cam;
            f.dragImage = Spr(name + "Drag");
            Anim(f.gameObject, "Sizzle");
            place.SetActive(false);
            return f.gameObject;
        }
        // Row y = -600: onion -750, tomato -450, broccoli -150, bacon 150, sausages 450. The cake
        // plate takes 750 in the same row.
        GameObject onion = Fry<Onion>("Onion", -750, -600), tomato = Fry<Tomato>("Tomato", -450, -600), brocoly = Fry<Brocoly>("Brocoly", -150, -600);
        GameObject bacon = GrillItem<Bacon>("Bacon", 150, -600), sausages = GrillItem<Sausages>("Sausages", 450, -600);

        // Drinks: two coffee machines (the second behind a lock) and a juicer; the cup is what is dragged
        T Drink<T>(string name, float x, float y) where T : JuiceAndCoffee
        {
            GameObject machine = Img(name + "Machine", canvas, x, y).gameObject;
            // The drink object is a child of its machine image. Coffee2's lock and its grey tint
            // use that parent.
            T d = Img(name, machine).gameObject.AddComponent<T>();
            d.tableManager = table; d.mainCamera = cam; d.parent = drag;
            // The drink's own object serves as both oldParent and basePosition.
            d.oldParent = d.basePosition = d.gameObject;
            d.objectToDrag = Img(name + "Cup", d.gameObject, 0, 0, "Cup").gameObject;
            // The cup carries the collider, not the machine. It starts hidden with a drink fill of
            // 0, meaning empty.
            Box(d.objectToDrag, 100, 100);
            d.fillingOfDrink = Img(name + "Drink", d.objectToDrag, 0, 0, name + "Drink");
            d.fillingOfDrink.fillAmount = 0;
            d.objectToDrag.SetActive(false);
            d.pouring = Img(name + "Pouring", d.gameObject, 0, 80);
            // The pouring image exists from the start but stays disabled until it is turned on.
            d.pouring.enabled = false;
            d.pouringImages = Sprs(name + "Pouring1", name + "Pouring2");
            return d;
        }
        Coffee coffee1 = Drink<Coffee>("Coffee1", 450, 0), coffee2 = Drink<Coffee>("Coffee2", 750, 0);
        coffees.coffee = new[] { coffee1, coffee2 };
        // Coffee2 starts locked, its image ignores raycasts, and its machine is tinted grey.
        // Coffee2Lock targets the machine, which is coffee2.transform.parent.
        coffee2.isLocked = true;
        coffee2.GetComponent<Image>().raycastTarget = false;
        coffee2.transform.parent.GetComponent<Image>().color = Color.gray;
        Juicer juicer = Drink<Juicer>("Juicer", 450, -300);
        // The rename happens after Drink has made the children, so they keep the "Juicer" prefix,
        // such as JuicerCup, while the object itself is named "J".
        juicer.name = "J";
        juicer.animationImage = Img("JuicerFruit", juicer.gameObject, 0, 120, "Squeezing2");
        juicer.animationSprites = Sprs("Squeezing1", "Squeezing2");
        juices.juicer = new[] { juicer };

        // Fruit, cake (bites, then a reload clock) and cupcakes (reload clock when all are gone)
        GameObject fruitBowl = Img("FruitBowl", canvas, 750, -300).gameObject;
        Fruit fruit = Item<Fruit>("Fruit", fruitBowl, "Fruit");
        fruit.tableManager = table; fruit.newParent = drag; fruit.oldParent = fruit.originalPosition = fruitBowl; fruit.camera = cam;
        // The rename comes after Item built the object as "Fruit". The cake and cupcakes below get
        // their short names the same way.
        fruit.name = "FR";
        fruit.dragImage = Spr("FruitDrag");
        fruitBowl.SetActive(false);
        GameObject plate = Img("CakePlate", canvas, 750, -600, "Cake").gameObject;
        Cake cake = Item<Cake>("Cake", plate, "CakeSlice");
        // The plate serves as oldParent, parent and originalPosition all at once.
        cake.tableManager = table; cake.newParent = drag; cake.oldParent = cake.parent = cake.originalPosition = plate; cake.camera = cam;
        cake.name = "CP";
        // Index 0 is the whole cake, followed by three bitten stages in order.
        cake.biteImages = Sprs("Cake", "CakeBitten1", "CakeBitten2", "CakeBitten3");
        cake.clock = Clock("CakeClock", plate, out cake.greenBarOfClock);
        cake.particles = Particles("CakeParticles", plate);
        plate.SetActive(false);
        GameObject cupCakeTray = Img("CupCakes", canvas, -300, -900, "CupCakeTray").gameObject;
        // The cupcake places sit under the canvas, not under the tray, so hiding the tray leaves
        // them active. Their clock and particles start inactive on their own.
        GameObject spots = Obj("CupCakeSpots", canvas, -300, -900);
        cupCakes.cupCakes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject spot = Obj("CupCake" + (i + 1) + "Place", spots, -150 + 150 * i, 0);
            CupCake cc = Item<CupCake>("CupCake" + (i + 1), cupCakeTray, "CupCake");
            // Each cupcake is created inside the tray and then moved to its place's world
            // position, at x = -150, 0 or 150 from the tray's centre. So its oldParent is the tray
            // while its originalPosition is the place.
            cc.transform.position = spot.transform.position;
            cc.tableManager = table; cc.newParent = drag; cc.oldParent = cupCakeTray; cc.originalPosition = spot; cc.camera = cam;
            cc.cupCakeManager = cupCakes;
            cc.name = "CC";
            // siblingNumber matches the index i in cupCakes.cupCakes.
            cc.siblingNumber = i;
            cc.dragImage = Spr("CupCakeDrag");
            cc.dragEndImage = Spr("CupCake");
            cupCakes.cupCakes[i] = cc.gameObject;
        }
        cupCakes.clock = Clock("CupCakeClock", spots, out cupCakes.greenBarOfClock);
        cupCakes.particles = Particles("CupCakeParticles", spots);
        cupCakeTray.SetActive(false);

        // Trash: 10 coins off for what it takes
        Image bin = Img("Trash", canvas, 150, 0, "TrashClosed");
        Box(bin.gameObject, 100, 100);
        Trash trash = gm.trash = bin.gameObject.AddComponent<Trash>();
        trash.gameManager = gm;
        trash.binImages = Sprs("TrashOpen", "TrashClosed");
        // Index 0 is the end point 150 above the bin and index 1 the start point 60 above it. The
        // -10 text is created at the start point and hidden.
        trash.positions = new[] { Obj("TrashTextEnd", bin.gameObject, 0, 150).transform, Obj("TrashTextStart", bin.gameObject, 0, 60).transform };
        trash.subtractCoinsText = Txt("TrashCoinsText", bin.gameObject, "-10", 0, 60);
        trash.subtractCoinsText.gameObject.SetActive(false);

        // Dialogs: a panel (off) holding the dialog, which slides between the in and out positions
        GameObject inPosition = Obj("DialogueInPosition", canvas), outPosition = Obj("DialogueOutPosition", canvas, 0, 1000);
        // This one array, in at index 0 and out at index 1, is shared by the target, unlock,
        // power-up, recipe and rate dialogs.
        GameObject[] positions = { inPosition, outPosition };
        // Returns the dialog, not the panel. The panel is its hidden parent, so the dialog shows
        // only once the panel is turned on.
        GameObject Dialogue(string name)
        {
            GameObject panel = Img(name + "Panel", canvas, 0, 0, "DimBackground").gameObject;
            panel.SetActive(false);
            return Img(name + "Dialogue", panel, 0, 1000).gameObject;
        }

        GameObject target = ui.targetScreen = Dialogue("Target");
        ui.targetScreenPositions = positions;
        ui.levelTextNumber = Txt("TargetLevelText", target, "", 0, 200);
        ui.totalCustomerText = Txt("TargetTotalCustomersText", target, "", 0, 100);
        ui.targetCustomerText = Txt("TargetCustomersText", target, "", 0, 0);
        ui.totalTimeText = Txt("TargetTimeText", target, "", 0, -100);
        Btn("PlayButton", target, ui.clickOnPlayButton, 0, -250);

        GameObject unlock = unlocks.unlockItemDialogue = Dialogue("Unlock");
        unlocks.unlockDialoguePositions = positions;
        unlocks.totalPriceText = Txt("UnlockCoinsText", unlock, "", 0, 200);
        unlocks.priceText = Txt("UnlockPriceText", unlock, "", 0, 50);
        Btn("UnlockOkButton", unlock, unlocks.clickOnOkButton, -100, -150);
        Btn("UnlockNotNowButton", unlock, unlocks.clickOnNotNowButton, 100, -150);
        GameObject shop = unlocks.shopDialogue = Dialogue("Shop");
        Btn("ShopCloseButton", shop, unlocks.clickOnCrossButtonOfShop, 250, 250);
        // The kitchen's shop dialog gets the GameManager through the Shop that BuildShop returns.
        MenuScene.BuildShop(shop).gameManager = gm;

        // The stop-time power-up dialog belongs to the Timer, not to UiManager.
        GameObject powerUp = timer.unlockItemDialogue = Dialogue("PowerUp");
        timer.unlockDialoguePositions = positions;
        timer.priceText = Txt("PowerUpText", powerUp, "", 0, 50);
        Btn("PowerUpOkButton", powerUp, timer.clickOnOkButton, -100, -150);
        Btn("PowerUpNotNowButton", powerUp, timer.clickOnNotNowButton, 100, -150);

        GameObject pauseDialogue = pause.pauseDialogue = Dialogue("Pause");
        // PauseScript takes the in and out positions as two separate fields instead of the shared
        // array.
        pause.pauseDialogueNewPosition = inPosition;
        pause.pauseDialogueOldPosition = outPosition;
        pause.soundButtons = Sprs("SoundOn", "SoundOff");
        pause.musicButtons = Sprs("MusicOn", "MusicOff");
        Txt("PauseText", pauseDialogue, "Paused", 0, 250);
        Btn("ResumeButton", pauseDialogue, pause.clickOnResume, 0, 100);
        Btn("PauseReplayButton", pauseDialogue, pause.clickOnReplay, 0, 0);
        Btn("PauseHomeButton", pauseDialogue, pause.clickOnHomeButton, 0, -100);
        // Each toggle button gets an icon image as its child.
        Img("PauseMusicIcon", Btn("PauseMusicButton", pauseDialogue, pause.musicToggle, -100, -200).gameObject);
        Img("PauseSoundIcon", Btn("PauseSoundButton", pauseDialogue, pause.soundToggle, 100, -200).gameObject);

        GameObject recipes = book.RecipyDialogue = Dialogue("Recipe");
        book.positions = positions;
        Txt("RecipeText", recipes, "Fried egg: egg on a pan. Omelette: egg into the bowl, bowl on a pan. Boiled egg: eggs in the boiler, tap it.");
        Btn("RecipeCloseButton", recipes, book.clickOnCrossButton, 250, 250);

        GameObject rate = gm.rateDialogue = Dialogue("Rate");
        gm.rateDialoguePositions = positions;
        Txt("RateText", rate, "Do you like the game?");
        Btn("LikeButton", rate, gm.clickOnLikeButton, -150, -150);
        Btn("DontLikeButton", rate, gm.clickOnDontLikeButton, 0, -150);
        Btn("RateNotNowButton", rate, gm.clickOnNotNow, 150, -150);

        GameObject won = complete.levelCompleteDialogue = Dialogue("LevelComplete"), lost = complete.levelFailDialogue = Dialogue("LevelFail");
        complete.newPosition = inPosition;
        // Each stat gets a pair of texts: index 0 in the level-complete dialog and index 1 in the
        // level-fail dialog, at the same y.
        Text[] Texts(string what, float y) { return new[] { Txt("Complete" + what + "Text", won, "", 0, y), Txt("Fail" + what + "Text", lost, "", 0, y) }; }
        complete.levelText = Texts("Level", 300);
        complete.customersText = Texts("Customers", 0);
        complete.totalCoinsText = Texts("Coins", -60);
        complete.scoreText = Texts("Score", -120);
        complete.star = Sprs("Star1", "Star2", "Star3");
        complete.starImages = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // Three stars at x = -100, 0 and 100, each starting on the empty star sprite with a
            // StarPop animation.
            complete.starImages[i] = Img("CompleteStar" + (i + 1), won, -100 + 100 * i, 150, "EmptyStar");
            Anim(complete.starImages[i].gameObject, "StarPop");
        }
        // Index 0 is the complete dialog's shine and index 1 the fail dialog's shine.
        complete.blinkingStars = new[] { Img("CompleteShine", won, 0, 150).gameObject, Img("FailShine", lost, 0, 150).gameObject };
        complete.starsParticles = Particles("StarsParticles", won);
        Btn("CompleteReplayButton", won, complete.clickOnReplay, -200, -250);
        Btn("CompleteHomeButton", won, complete.clickOnHome, 0, -250);
        Btn("NextButton", won, complete.clickOnNext, 200, -250);
        Btn("CompleteWatchButton", won, complete.clickOnWatch, 0, -350);
        Btn("FailReplayButton", lost, complete.clickOnReplay, -100, -250);
        Btn("FailHomeButton", lost, complete.clickOnHome, 100, -250);
        Button skip = Btn("SkipLevelButton", lost, complete.calickOnSkipLevelWatchVedio, 0, -350);
        // The skip button gets a second listener, so a tap runs both calickOnSkipLevelWatchVedio
        // and clickOnWatch. GameComplete keeps the button's object, which starts hidden.
        skip.onClick.AddListener(complete.clickOnWatch);
        complete.WatchVedioButton = skip.gameObject;
        skip.gameObject.SetActive(false);

        // Pirates (level 20 and up) come for coins left lying
        pirates.startEndPositions = new[] { Obj("PirateStart", canvas, -1200, 470), Obj("PirateEnd", canvas, 1200, 470) };
        pirates.pirates = new GameObject[4];
        pirates.positions = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            pirates.pirates[i] = Img("Pirate" + (i + 1), canvas, -1200, 470, "Pirate1").gameObject;
            pirates.pirates[i].SetActive(false);
            // Pirate i waits at x = -450 + 300i, the same column as customer i.
            pirates.positions[i] = Obj("Pirate" + (i + 1) + "Position", canvas, -450 + 300 * i, 470);
        }
        pirates.simpleBody = Sprs("Pirate1", "Pirate2");
        pirates.withHand = Sprs("Pirate1Grabbing", "Pirate2Grabbing");
        // One wait per pirate for entering and one for leaving, so both arrays must stay as long
        // as pirates.pirates.
        pirates.enterWait = new[] { 2f, 2f, 2f, 2f };
        pirates.leaveWait = new[] { 2f, 2f, 2f, 2f };

        // Locks, in the order the levels name them
        GameObject lockLayer = Obj("Locks", canvas);
        // One particles object is shared by every lock.
        GameObject sparkles = Obj("UnlockParticles", canvas);
        sparkles.SetActive(false);
        GameObject Lock(string name, GameObject what, GameObject needed, int price)
        {
            Button b = Btn(name, lockLayer, null);
            // The lock copies its target's world position once, at build time, and does not follow
            // the target later.
            b.transform.position = what.transform.position;
            UnlokingItem l = b.gameObject.AddComponent<UnlokingItem>();
            l.unlockingItemManager = unlocks;
            l.objectToUnlock = what;
            // The object to unlock is what the lock reveals, while the needed object is its
            // working part. For the cupcakes both are the tray.
            l.objectNecessaryForRunScript = needed;
            l.particles = sparkles;
            l.itemOfPrice = price;
            l.isUnlockAutometically = price == 0; // the lock stays up (a tap does nothing) until a level makes the item available
            return b.gameObject;
        }
        // The index of each entry is what a level's unlock indexes refer to, so reordering breaks
        // the levels. For example, level 2's row {120, 3, 2, 2, 0} makes index 0, BoilerLock,
        // available.
        unlocks.objectsToUnlock = new[] {
            Lock("BoilerLock", boilerStation, boiler.gameObject, 0), Lock("BatterLock", batterBowl, batter.gameObject, 0),
            Lock("RedBeansLock", beansPot, beans.gameObject, 0), Lock("Pan2Lock", pan2.gameObject, pan2.gameObject, 30),
            Lock("ToasterLock", toaster, bread.gameObject, 30), Lock("Coffee2Lock", coffee2.transform.parent.gameObject, coffee2.gameObject, 20),
            Lock("OnionLock", onion.transform.parent.gameObject, onion, 0), Lock("TomatoLock", tomato.transform.parent.gameObject, tomato, 0),
            Lock("BrocolyLock", brocoly.transform.parent.gameObject, brocoly, 0), Lock("SmallGrillLock", smallGrill.gameObject, smallGrill.gameObject, 60),
            Lock("BaconLock", bacon.transform.parent.gameObject, bacon, 0), Lock("SausagesLock", sausages.transform.parent.gameObject, sausages, 0),
            Lock("GrillLock", grill.gameObject, grill.gameObject, 60), Lock("FruitLock", fruitBowl, fruit.gameObject, 0),
            Lock("CupCakesLock", cupCakeTray, cupCakeTray, 40), Lock("CakeLock", plate, cake.gameObject, 50) };

        // Tutorial hand; tutrialObjects as GameManager, Omllet, Pan and EggContainer index them
        Tutorial tutorial = Obj("Tutorial", canvas).AddComponent<Tutorial>();
        tutorial.hand = Img("TutorialHand", canvas, 0, 0, "Hand").gameObject;
        tutorial.hand.SetActive(false);
        tutorial.dummy = Obj("TutorialDummy", canvas);
        tutorial.handsImages = Sprs("Hand", "HandPressed");
        GameObject egg1 = eggs.eggs[0];
        // Eleven entries whose positions other code relies on. egg1 appears at indexes 1 and 9,
        // and pan1 at indexes 6 and 10.
        gm.tutrialObjects = new[] { bowl.gameObject, egg1, batter.gameObject, beans.gameObject, boiler.gameObject, container.gameObject,
            pan1.gameObject, customers.customers[0].gameObject, bin.gameObject, egg1, pan1.gameObject };
    }

    /// <summary>
    /// Loads each named sprite through Spr and keeps the order of the names.
    /// </summary>
    static Sprite[] Sprs(params string[] names) { return names.Select(Spr).ToArray(); }

    /// <summary>
    /// Gives a body's three sprites in a fixed order: happy, waiting, angry.
    /// </summary>
    static Sprite[] Faces(int body) { return Sprs("Body" + body + "Happy", "Body" + body + "Waiting", "Body" + body + "Angry"); }

    // An order box slot: the ordered item's picture, named by OrderItem
    static void Slot(string name, GameObject box, float x)
    {
        // Starts on the empty slot sprite with an OrderItem component and stays inactive.
        GameObject slot = Img(name, box, x, 0, "EmptySlot").gameObject;
        slot.AddComponent<OrderItem>();
        slot.SetActive(false);
    }

    static ParticleSystem Particles(string name, GameObject parent)
    {
        // The object is made inactive before the ParticleSystem is added. The component is
        // returned, not the object.
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go.AddComponent<ParticleSystem>();
    }

    // A reload clock (off) with its green bar
    static GameObject Clock(string name, GameObject parent, out Image bar)
    {
        // The clock sits 120 above its parent, with the green bar as its child, and starts
        // inactive. The bar is handed back through the out parameter.
        GameObject clock = Img(name, parent, 0, 120, "ReloadClock").gameObject;
        bar = Img(name + "Bar", clock, 0, 0, "ClockBar");
        clock.SetActive(false);
        return clock;
    }

    // A draggable item with its collider, on its place (the object it goes back to)
    static T Item<T>(string name, GameObject place, string sprite) where T : Component
    {
        // Adds a 100x100 collider and component T at the centre of the place.
        GameObject item = Img(name, place, 0, 0, sprite).gameObject;
        Box(item, 100, 100);
        return item.AddComponent<T>();
    }

    // A station with its collider, fade image (off), smoke (off) and the animation it plays when done
    static T Stove<T>(string name, GameObject parent, float x, float y, bool free) where T : Stove
    {
        // Adds a collider, a done animation named name + "Done", a transparent fade image and a
        // smoke particle system inside its own SmokePlace child. The station is registered with
        // the static stoves, so those fields must be set first.
        GameObject go = Img(name, parent, x, y).gameObject;
        Box(go, 100, 100);
        Anim(go, name + "Done");
        T s = go.AddComponent<T>();
        s.stoveManager = stoves;
        s.isFree = free;
        s.fadeImage = Img(name + "Fade", go, 0, 0, "Empty");
        s.fadeImage.color = new Color(1, 1, 1, 0);
        s.parentOfSmoke = Obj(name + "SmokePlace", go);
        s.smoke = Particles(name + "Smoke", s.parentOfSmoke);
        return s;
    }

    static Pan Pan(string name, GameObject canvas, float x, bool free)
    {
        // Pans are always at y = 300, the stove row.
        Pan p = Stove<Pan>(name, canvas, x, 300, free);
        // One sprite goes to both the pan's Image and panImage.
        p.GetComponent<Image>().sprite = p.panImage = Spr("Pan");
        // All four position fields share one two-point array, at (-20, 30) and (0, 10).
        p.breakEggPositions = p.omelletPosition = p.panCakePositions = p.redBeansPositions =
            new[] { Obj(name + "Position1", p.gameObject, -20, 30).transform, Obj(name + "Position2", p.gameObject, 0, 10).transform };
        p.breakEggAnimation = Sprs("EggCracking", "EggBroken");
        p.fryingEgg = Sprs("EggFrying1", "EggFrying2", "FriedEgg");
        p.omelletPouring = Sprs("OmeletteMixPouring1", "OmeletteMixPouring2");
        p.omelletEgg = Sprs("OmeletteCooking1", "OmeletteCooking2", "Omelette");
        p.panCakePouring = Sprs("BatterPouring1", "BatterPouring2");
        p.panCake = Sprs("PancakeCooking1", "PancakeCooking2", "Pancake");
        p.redBeansPouring = Sprs("RedBeansPouring1", "RedBeansPouring2");
        p.redBeans = Sprs("RedBeansCooking1", "RedBeansCooking2", "CookedRedBeans");
        p.eggBurnt = Spr("BurntEgg");
        p.omelletBurnt = Spr("BurntOmelette");
        p.panCakeBurnt = Spr("BurntPancake");
        p.redBeansBurnt = Spr("BurntRedBeans");
        // Only a pan that is not free gets hidden here.
        if (!free) p.gameObject.SetActive(false);
        return p;
    }
}
