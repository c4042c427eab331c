/*
 * Coordinates one level of the cooking game. Start reads the selected level's settings and unlock
 * list from PlayerPrefs. startGame then starts the clock, the drink machines and up to four
 * staggered customer arrivals. Dropped items are routed by component type to the stove, customer
 * or trash checks and then put back. As customers leave, the counters here decide whether another
 * customer fills the freed slot and, after a delay, whether the level is over; that end check may
 * open a rating dialogue before the star score is computed and handed to the completion screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {

    [Header ("Managers")]
    public StoveManager stoveManager;
    public TableManager tableManager;
    public JuiceManager juicerManager;
    public CoffeeManager coffeeManager;
    public EggContainer eggContainer;
    public CustomerManager customerManager;
    public Trash trash;
    public UiManager uiManager;
    public GameComplete gameComplete;
    public UnlockingItemManager unlockingItemManager;
    public PirateManager pirateManager;

    [Header ("GameObjects")]
    public GameObject rateDialogue;
    public GameObject[] rateDialoguePositions;
    public Animation adButton;
    public GameObject[] tutrialObjects;

    [Header ("Other Variables")]
    public int bakeryItemsTriggerCounter;
    public int fryItemsTriggerCounter;
    public int breadTriggerCounter;
    public int coffeeAndJuicerTriggerCounter;
    public int grillItemsTriggerCounter;
    public int fruitTriggerCounter;
    public int cakeTriggerCounter;
    public int cupCakeTriggerCounter;
    /// <summary>
    /// Set by either time-up method, so the delayed end check finishes the level even while
    /// customers are still pending.
    /// </summary>
    public bool isTimeOut;

    /// <summary>
    /// Customers counted as served; compared with targetCustomers and totalCustomersOfLevel to pick
    /// the star rating and pass or fail.
    /// </summary>
    public int serveCustomers;
    public int totalCustomersOfLevel;
    /// <summary>
    /// Customers sent so far. Each initial arrival and each replacement raises it, and no
    /// replacement is sent once it passes totalCustomersOfLevel.
    /// </summary>
    public int customerCounter;
    /// <summary>
    /// Customers that have left, whether served or timed out; the level ends once this reaches
    /// totalCustomersOfLevel.
    /// </summary>
    public int customersInOut;
    public int targetCustomers;
    public int levelNumber;
    /// <summary>
    /// Exclusive upper bound for the random order entry picked for levels after the fourth and for
    /// replacement customers.
    /// </summary>
    public int numberForLoadOrder;
    public int totalLevelTime;
    /// <summary>
    /// Filled in Start from PlayerPrefs unless everything is unlocked, then passed to the unlocking
    /// manager in startGame.
    /// </summary>
    public int[] unlockItemIdexNumbers;
    public int unlockItemNumberLength;

    // Use this for initialization
    void Start () {

        SoundManager.instance.changeTrack (SoundManager.instance.gamePlay[ Random.Range (0, SoundManager.instance.gamePlay.Length)]);
        // The stored selection is zero-based, so a stored 2 means level 3 here.
        levelNumber = PlayerPrefs.GetInt(GameConstants.selectedLevelNumber,0)+1;
        targetCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers,0);
        totalCustomersOfLevel = PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers,0);
        numberForLoadOrder = PlayerPrefs.GetInt(GameConstants.numberForGiveDataToGP,0);
        totalLevelTime = PlayerPrefs.GetInt(GameConstants.selectedLevelTime,0);
          // When the unlock-all flag is 1, everything is unlocked and unlockItemIdexNumbers is not
          // loaded here.
          if (PlayerPrefs.GetInt(GameConstants.isunlockAll,0) == 1){

            unlockAllItems();

          }else {

            // Keys are built by string concatenation. For level 3 the count comes from the count
            // key plus "3", and item i comes from the index key plus "3" then i, giving suffixes
            // such as "30" and "31".
            unlockItemNumberLength = PlayerPrefs.GetInt (GameConstants.levelNumberItemUnlock + levelNumber,0);
            unlockItemIdexNumbers = new int[unlockItemNumberLength];

            for (int i=0; i<unlockItemNumberLength; i++) {
              unlockItemIdexNumbers[i] = PlayerPrefs.GetInt (GameConstants.levelNumberItemUnlockIndex + levelNumber + i,0);
            }

            unlockingItemManager.unlockItemsWhichAreUnlocked();

          }
      // startGame relies on the values loaded above: the level time, the customer total and the
      // unlock list.
      uiManager.showTargetScreen();
    }

    /// <summary>
    /// The first customer arrives in slot 0 after 3 s. Slots 1 to 3 follow at 10, 15 and 20 s, but
    /// only if the level has more than 1, 2 or 3 customers, so a two-customer level fills slots 0
    /// and 1 only.
    /// </summary>
    public void startGame() {

      uiManager.startClock(totalLevelTime);
      uiManager.setTotalCustomers (totalCustomersOfLevel);
      unlockingItemManager.thingAvailableOfLevel (unlockItemIdexNumbers);
      coffeeManager.startPouringCoffee ();
      juicerManager.startPouringJuice ();
      StartCoroutine (sendCustomers (3,0));

      if (totalCustomersOfLevel > 1) {
        StartCoroutine (sendCustomers (10,1));
      }

      if (totalCustomersOfLevel > 2) {
          StartCoroutine (sendCustomers (15,2));
      }

      if (totalCustomersOfLevel > 3) {
        StartCoroutine (sendCustomers (20,3));
      }
        StartCoroutine (playAnimationOfAdButton ());
    }

  /// <summary>
  /// Checks the item's component types in a fixed order: bakery, fry, bread, drink, grill, fruit,
  /// cake, cupcake. Only the first match is handled, and each handled branch ends by calling that
  /// component's own placement method to put the item back. An item with none of these components
  /// is ignored.
  /// </summary>
  public void itemDroped (GameObject item) {

      if( item.GetComponent<BakeryItems >() != null) {

          bakeryItemsTriggerCounter = 0;

          if(bakeryItemsTriggerCounter == 0) { 
              stoveManager.checkIfItemCollideWithStove (item);
          }    

          if(bakeryItemsTriggerCounter == 1) { 
              tableManager.checkIfItemCollideWithTableItem (item);
          }              
       
          if(bakeryItemsTriggerCounter == 2) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }
       
          if(bakeryItemsTriggerCounter == 3) { 
              customerManager.checkIfItemThrowOnCustomer (item);
          }

          item.GetComponent<BakeryItems>().placeOnOriginalPosition();

      } else if( item.GetComponent<FryItems >() != null) {
        
          fryItemsTriggerCounter = 0;

          if(fryItemsTriggerCounter == 0) { 
              stoveManager.checkIfItemCollideWithStove (item);
          }    
       
          if(fryItemsTriggerCounter == 1) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }
       
          if(fryItemsTriggerCounter == 2) { 
              customerManager.checkIfItemThrowOnCustomer (item);
          }

        item.GetComponent<FryItems>().placeOnOriginalPosition();

      } else if( item.GetComponent<Bread >() != null) {

          breadTriggerCounter = 0;

          if(breadTriggerCounter == 0) { 
              stoveManager.checkIfItemCollideWithStove (item);
          }    
       
          if(breadTriggerCounter == 1) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }
       
         if(breadTriggerCounter == 2) {
              customerManager.checkIfItemThrowOnCustomer (item);
          }

        item.GetComponent<Bread>().placeOnOriginalPosition();

      } else if( item.GetComponent< JuiceAndCoffee >() != null) {

          coffeeAndJuicerTriggerCounter = 0;

          if(coffeeAndJuicerTriggerCounter == 0) { 
              customerManager.checkIfItemThrowOnCustomer (item);
          }
       
          if(coffeeAndJuicerTriggerCounter == 1) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }

      item.GetComponent<JuiceAndCoffee>().placeItemOnOriginalPosition();

      }   else if( item.GetComponent<GrillItems >() != null) {

          grillItemsTriggerCounter = 0;

          if(grillItemsTriggerCounter == 0) { 
              stoveManager.checkIfItemCollideWithStove (item);
          }    
       
          if(grillItemsTriggerCounter == 1) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }
       
          if(grillItemsTriggerCounter == 2) {
              customerManager.checkIfItemThrowOnCustomer (item);
          }

        item.GetComponent<GrillItems>().placeOnOriginalPosition();

      } else if( item.GetComponent<Fruit >() != null) {

          fruitTriggerCounter = 0;

          if(fruitTriggerCounter == 0) { 
              customerManager.checkIfItemThrowOnCustomer (item);
          }
       
          if(fruitTriggerCounter == 1) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }

        item.GetComponent<Fruit>().placeOnOriginalPosition();

      } else if( item.GetComponent<Cake >() != null) {
          cakeTriggerCounter = 0;

          if(cakeTriggerCounter == 0) {
              // Cakes and cupcakes use a separate customer check rather than
              // checkIfItemThrowOnCustomer.
              customerManager.cakeOrCupCakeThrownOnCustomer (item);
          }
       
          if(cakeTriggerCounter == 1) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }
      item.GetComponent<Cake>().placeOnOriginalPosition();

      } else if( item.GetComponent<CupCake >() != null) {

          cupCakeTriggerCounter = 0;

          if(cupCakeTriggerCounter == 0) {
              customerManager.cakeOrCupCakeThrownOnCustomer (item);
          }
       
          if(cupCakeTriggerCounter == 1) {
              trash.checkIfItemOnTrashThenTrashIt (item);
          }

        item.GetComponent<CupCake>().placeOnOriginalPosition();
      }
  }

  /// <summary>
  /// Forwards to the egg container and returns its result unchanged.
  /// </summary>
  public int eggBoiledPlaceInContainer() {
      return eggContainer.eggBoiledPlaceInContainer ();
  }

  public void placeEggInContainer (GameObject egg, int containerPlaceNumber) {
      eggContainer.placeEggInContainer (egg,containerPlaceNumber);
  }

  public void startFillingDrinks (GameObject objectToUnlock) {
      objectToUnlock.GetComponent<JuiceAndCoffee>().startFillingDrinks();
  }

  public void boiledEggServed () {
      stoveManager.boiledEggServed ();
  }

  /// <summary>
  /// Marks the level as timed out and sends every customer away. It then runs the end check after
  /// GameConstants.timeForUpdateThings seconds, which ends the level because isTimeOut is set.
  /// </summary>
  public void timeOverDoGameComplete() {

      isTimeOut = true;
      customerManager.sendAllCustomersBackTimesUp ();
      StartCoroutine(commonThingsOnGameComplete(GameConstants.timeForUpdateThings));
  }
  public void unlockAllItems() {
    unlockingItemManager.unlockAllThings();
  }

  public void addCoins(int customerReward) {
    uiManager.addCoins(customerReward);
  }

  /// <summary>
  /// Counts one served customer and schedules the end check. It pairs with
  /// customerServedSendNextIfAvailable, which refills the slot but never checks for the end itself.
  /// </summary>
  public void updateUI() {

    serveCustomers ++;
    uiManager.addScore();
    StartCoroutine(commonThingsOnGameComplete(GameConstants.timeForUpdateThings));
  }

  /// <summary>
  /// Used when a customer leaves unserved: the slot is refilled and the end check runs after 1
  /// second.
  /// </summary>
  public void timesUpSendNextCustomer (int customerNumber) {

    commonThingsOnCustomerSend(customerNumber);
    StartCoroutine(commonThingsOnGameComplete(1));
  }

  public void customerServedSendNextIfAvailable (int customerNumber) {

    commonThingsOnCustomerSend(customerNumber);  
  }

  /// <summary>
  /// Example with 5 customers: the four initial arrivals bring customerCounter to 4. The first
  /// departure raises it to 5 and sends a replacement; the next raises it to 6 and sends nothing,
  /// so that slot stays empty.
  /// </summary>
  public void commonThingsOnCustomerSend (int customerNumber) {
    
    customersInOut++;
    customerCounter++;

    if(totalCustomersOfLevel >= customerCounter) {
      uiManager.updateCustomerCounter ();

      // Random.Range with int arguments excludes the upper bound, so indices run from 0 to
      // numberForLoadOrder - 1.
      int randOrder = UnityEngine.Random.Range (0,numberForLoadOrder);
        customerManager.sendCustomers (customerNumber,OrderData.instance.jsonObject["Levels"][randOrder]);
    }
  }

  /// <summary>
  /// Waits the given seconds, then ends the level if every customer has left or time ran out. If
  /// the completion screen does not show the rating dialogue, the result is computed at once.
  /// </summary>
  IEnumerator commonThingsOnGameComplete(int time) {
    yield return new WaitForSeconds( time);
    if( totalCustomersOfLevel <= customersInOut || isTimeOut){
      uiManager.stopTime();
      bool isCalled = gameComplete.callRatingDialogue();
      if(!isCalled) {
        commonThingsOnGameComplete();
      }
    }    
  }

  /// <summary>
  /// Example with a target of 3 out of 5: 2 served gives 0 stars and a failed level, 3 gives 1, 4
  /// gives 2 and 5 gives 3. A passing level always gets at least one star, and when the target
  /// equals the total, meeting it gives 3.
  /// </summary>
  public void commonThingsOnGameComplete() {
      int stars = 0;

      if(serveCustomers < targetCustomers) {
          stars = 0;
      } else if(serveCustomers == targetCustomers && totalCustomersOfLevel != 1 && serveCustomers != totalCustomersOfLevel) {
          stars = 1;
      } else if( serveCustomers >= targetCustomers && serveCustomers != totalCustomersOfLevel) {
          stars = 2;
      } else if(serveCustomers >= targetCustomers && serveCustomers == totalCustomersOfLevel) {
          stars = 3;
      }

      // Pass or fail depends only on the target, not on the star count.
      if(serveCustomers >= targetCustomers) {
          gameComplete.levelCompleted( stars);
      } else {
          gameComplete.levelFailed();
      }
  }

  /// <summary>
  /// Each initial arrival coroutine runs this for its own slot. Levels 1 to 4 always use order
  /// entry level - 1, and later levels use a random entry.
  /// </summary>
  IEnumerator sendCustomers(int time, int customerNumber) {
    yield return new WaitForSeconds (time);

    uiManager.updateCustomerCounter();
    customerCounter++;
    // Tutorial Check
    if(levelNumber == 1) {
       
        customerManager.sendCustomers (customerNumber,OrderData.instance.jsonObject["Levels"][0]);
        // The hint appears 8 s after this slot's order is sent.
        yield return new WaitForSeconds (8.0f);
        
        // The flag key is the level's tutorial key plus "1". It is set before the hand is shown,
        // so only the first arrival to reach this check shows the hint, in this or any later
        // session, even though every initial slot runs it.
        if(PlayerPrefs.GetInt (GameConstants.level1Turial+1,0) == 0) {
          PlayerPrefs.SetInt (GameConstants.level1Turial+1,1);
          Tutorial.instance.draggingHand (tutrialObjects[1],tutrialObjects[0]);
        } 
    } else if( levelNumber == 2) {
        customerManager.sendCustomers (customerNumber,OrderData.instance.jsonObject["Levels"][1]);
        yield return new WaitForSeconds (8.0f);

        if(PlayerPrefs.GetInt (GameConstants.level2Turial+1,0) == 0) {
          PlayerPrefs.SetInt (GameConstants.level2Turial+1,1);
          Tutorial.instance.draggingHand (tutrialObjects[1],tutrialObjects[4]);
        } 
    } else if( levelNumber == 3) {
       
        customerManager.sendCustomers (customerNumber,OrderData.instance.jsonObject["Levels"][2]);
        yield return new WaitForSeconds (8.0f);
        
        if(PlayerPrefs.GetInt (GameConstants.level3Turial+1,0) == 0) {
          PlayerPrefs.SetInt (GameConstants.level3Turial+1,1);
          Tutorial.instance.draggingHand (tutrialObjects[2],tutrialObjects[6]);
        } 
    } else if( levelNumber == 4) {
        customerManager.sendCustomers (customerNumber,OrderData.instance.jsonObject["Levels"][3]);
        yield return new WaitForSeconds (8.0f);
        
        if(PlayerPrefs.GetInt (GameConstants.level4Turial+1,0) == 0) {
          PlayerPrefs.SetInt (GameConstants.level4Turial+1,1);
          Tutorial.instance.draggingHand (tutrialObjects[3],tutrialObjects[6]);
        } 
    } else {
        int randOrder = UnityEngine.Random.Range (0,numberForLoadOrder);
        customerManager.sendCustomers (customerNumber,OrderData.instance.jsonObject["Levels"][randOrder]);

        // tutorial play
        if(PlayerPrefs.GetInt (GameConstants.level5Turial+1,0) == 0) {
          PlayerPrefs.SetInt (GameConstants.level5Turial+1,1);
          Tutorial.instance.draggingHand (tutrialObjects[9],tutrialObjects[10]);
        } 
    }   
  }

  /// <summary>
  /// Waits a random 30 to 49 whole seconds, then plays the button animation from its start for 10
  /// s. It then starts a fresh copy of itself, so the cycle repeats for as long as this object runs
  /// coroutines.
  /// </summary>
  IEnumerator playAnimationOfAdButton() {
    int randTime = UnityEngine.Random.Range(30,50);    
    yield return new WaitForSeconds (randTime);
    adButton.Stop();
    adButton.Play();
    yield return new WaitForSeconds (10.0f);
    adButton.Stop();
    StartCoroutine(playAnimationOfAdButton());
  }

    public void clickOnAdButton () {

        ConsoliGSSUtills.logScreen ("Ad Button Clicked of Gameplay");
        ConsoliGSSUtills.showAd ((int)ConsoliGSSUtills.RewardType.Normal);
        SoundManager.instance.buttonSound (GameConstants.Volume);
    }

    public void subtractCoins (int coins) {
        uiManager.subtractCoins(coins);
    }

    /// <summary>
    /// The dialogue is shown only while the "callRateDialogue" pref is 0. Once the slide-in
    /// finishes, timeScale 0 pauses the game, and the result waits for a button press; otherwise
    /// the result is computed straight away.
    /// </summary>
    public void callRateDialogue() {
        if(PlayerPrefs.GetInt("callRateDialogue",0) == 0) {    
            rateDialogue.transform.parent.gameObject.SetActive(true);
            LeanTween.move (rateDialogue,rateDialoguePositions[0].transform.position ,0.3f).setOnComplete(()=>{
                    Time.timeScale = 0f;
                });
        } else {
            commonThingsOnGameComplete ();
        }
    }

    /// <summary>
    /// Like and Don't Like set the pref so later level ends skip the dialogue. Not Now leaves the
    /// pref unset, so the dialogue returns next time.
    /// </summary>
    public void clickOnLikeButton() {
        PlayerPrefs.SetInt("callRateDialogue",1);
        commonThingsOnRateDialogue("Like Button Pressed from Rate Dialogue");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.melrovik.breakfast.maker.island.cooking.story");
    }

    public void clickOnDontLikeButton() {
        PlayerPrefs.SetInt("callRateDialogue",1);
        commonThingsOnRateDialogue("Don't Like Button Pressed from Rate Dialogue");
        ConsoliGSSUtills.SendEmail("Street Food Cooking Chef v1.3");
    }

    public void clickOnNotNow() {
      commonThingsOnRateDialogue("Not Now Button Pressed from Rate Dialogue");
    }

    /// <summary>
    /// Restores timeScale to 1, undoing the pause from callRateDialogue. It then slides the
    /// dialogue to its second position and computes the level result.
    /// </summary>
    public void commonThingsOnRateDialogue (string text) {
      Time.timeScale = 1f;
      ConsoliGSSUtills.logScreen(text);
      SoundManager.instance.buttonSound(GameConstants.Volume);
      LeanTween.move(rateDialogue,rateDialoguePositions[1].transform.position,0.3f);
      commonThingsOnGameComplete();
    }

    /// <summary>
    /// Same steps as timeOverDoGameComplete.
    /// </summary>
    public void timeUpOfLevel() {
        isTimeOut = true;
        customerManager.sendAllCustomersBackTimesUp ();
        StartCoroutine(commonThingsOnGameComplete(GameConstants.timeForUpdateThings));

    }

    /// <summary>
    /// Forwards to the pirate manager; number is the customer slot whose coins are targeted.
    /// </summary>
    public void ActivePirates(GameObject coins, int number) {
        pirateManager.callPirate (coins,number);
    }

}
