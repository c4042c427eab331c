/*
 * Manages buying and revealing unlockable items, with the coin total and unlock flags stored in
 * PlayerPrefs. popInDialogueOfUnlockItem reads the coins, sets okStatus to 1 when the price is
 * affordable or 2 when it is not, slides the dialogue in and then freezes time. clickOnOkButton
 * either unlocks the item named by selectedItemName and deducts its price, or opens the shop;
 * either way popOutDialogue restores time and slides the dialogue out. Other methods restore items
 * from saved flags on load or mark a level's items as available.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockingItemManager : MonoBehaviour {

	/// Header GameManager

	[Header ("GameManager")]
	public GameManager gameManager;


	/// Header GameObjects

	[Header ("GameObjects")]
	public GameObject[] objectsToUnlock;
	public GameObject unlockItemDialogue;
	public GameObject[] unlockDialoguePositions;
	public GameObject selectedItemName;
	public GameObject shopDialogue;


	/// Header UI Stuff

	[Header ("UI Stuff")]
	public Text priceText;
	public Text totalPriceText;


	/// Header Other Variables

	[Header ("Other Variables")]
	public int okStatus;
	public int totalCoins;
	public int itemPrice;

	void Start () {

	}

	public void popInDialogueOfUnlockItem (int priceOfItem) {

		SoundManager.instance.popDownDialogueSound (GameConstants.Volume);
		// Reads the saved total each time, defaulting to 0 when no value has been stored yet.
		totalCoins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		Debug.Log (totalCoins + " are total Coins from unlock item");
		itemPrice = priceOfItem;
		totalPriceText.text = totalCoins.ToString ();
		// An equal price counts as affordable, for example 100 coins for a 100-coin item.
		if (itemPrice <= totalCoins) {
			priceText.text = "You can unlock this item by <color=blue>" + itemPrice + "</color> coins. Do you want to unlock this Item?";
			okStatus = 1;
		} else {
			priceText.text = "You can unlock this item by <color=blue>" + itemPrice + "</color> coins. You don't have enough coins, do you want to get coins?";
			okStatus = 2;
		}
		unlockItemDialogue.transform.parent.gameObject.SetActive (true);
		// Time is frozen only once the slide-in finishes, and stays frozen until popOutDialogue
		// sets it back to 1.
		LeanTween.moveY (unlockItemDialogue, unlockDialoguePositions [0].transform.position.y, 0.3f).setOnComplete (() => {
			Time.timeScale = 0;
		});
	}

	public void clickOnOkButton () {

		if (okStatus == 1) {
			for (int i = 0; i < objectsToUnlock.Length; i++) {
				// Items are matched by GameObject name, and only the first match is unlocked and
				// charged; with no match no coins are taken.
				if (objectsToUnlock [i].name == selectedItemName.name) {
					objectsToUnlock [i].GetComponent <UnlokingItem> ().unlockItem ();
					// Uses the total read when the dialogue opened: 250 coins minus a 100-coin
					// price saves 150.
					int remainingCoins = totalCoins - itemPrice;
					PlayerPrefs.SetInt (GameConstants.totalCoins, remainingCoins);
					totalPriceText.text = remainingCoins.ToString ();
					break;
				}
			}
		} else if (okStatus == 2) {
			showShop ();
		}
		popOutDialogue ();
	}

	public void showShop () {

		shopDialogue.GetComponent <Shop> ().showCoins ();
		shopDialogue.transform.parent.gameObject.SetActive (true);
		// The shop slides to the same shown position as the unlock dialogue.
		LeanTween.move (shopDialogue, unlockDialoguePositions [0].transform.position, 0.3f);
	}

	public void clickOnNotNowButton () {

		// Forcing status 1 makes popOutDialogue deactivate the dialogue's parent after sliding
		// out.
		okStatus = 1;
		popOutDialogue ();
	}

	void popOutDialogue () {

		Time.timeScale = 1;
		SoundManager.instance.buttonSound (GameConstants.Volume);
		SoundManager.instance.popUpDialogueSound (GameConstants.Volume);
		LeanTween.moveY (unlockItemDialogue, unlockDialoguePositions [1].transform.position.y, 0.3f).setOnComplete (() => {
			// With status 2 the parent is left active, because clickOnOkButton has just opened the
			// shop.
			if (okStatus == 1) {
				unlockItemDialogue.transform.parent.gameObject.SetActive (false);
			}
		});
	}

	public void unlockItemsWhichAreUnlocked () {

		for (int i = 0; i < objectsToUnlock.Length; i++) {
			// An item already bought is shown as unlocked; otherwise an item only marked available
			// gets its objectToUnlock shown.
			if (PlayerPrefs.GetInt (objectsToUnlock [i].name + "ItemUnlocked", 0) == 1) {
				objectsToUnlock [i].GetComponent <UnlokingItem> ().itemHasBeenUnlocked ();
			} else if (PlayerPrefs.GetInt (objectsToUnlock [i].name + "ItemAvailabletoUnlock", 0) == 1) {
				objectsToUnlock [i].GetComponent <UnlokingItem> ().objectToUnlock.SetActive (true);
			}
		}
	}

	public void unlockAllThings () {

		for (int i = 0; i < objectsToUnlock.Length; i++) {
			objectsToUnlock [i].GetComponent <UnlokingItem> ().itemHasBeenUnlocked ();
		}
	}

	/// <summary>
	/// Each index must be valid for objectsToUnlock, or the lookup throws.
	/// </summary>
	public void thingAvailableOfLevel (int[] indexesOfThings) {

		for (int i = 0; i < indexesOfThings.Length; i++) {
			GameObject thing = objectsToUnlock [indexesOfThings [i]];
			if (thing.GetComponent <UnlokingItem> ().isUnlockAutometically) {
				thing.GetComponent <UnlokingItem> ().unlockItem ();
			} else if (PlayerPrefs.GetInt (thing.name + "ItemUnlocked", 0) == 0) {
				PlayerPrefs.SetInt (thing.name + "ItemAvailabletoUnlock", 1);
				// This saved flag makes the tutorial hand point at an item only the first time,
				// not on later levels.
				if (PlayerPrefs.GetInt (GameConstants.level6Turial + 1, 0) == 0) {
					PlayerPrefs.SetInt (GameConstants.level6Turial + 1, 1);
					Tutorial.instance.MoveHandOnPositionAndClick (thing.gameObject);
				}
				thing.GetComponent <UnlokingItem> ().objectToUnlock.SetActive (true);
				thing.SetActive (true);
			}
		}
	}

	public void startPouring (GameObject objectToUnlock) {

		gameManager.startFillingDrinks (objectToUnlock);
	}

	public void clickOnCrossButtonOfShop () {

		SoundManager.instance.buttonSound (GameConstants.Volume);
		SoundManager.instance.popUpDialogueSound (GameConstants.Volume);
		// The shop slides to the hidden position and its parent is deactivated when the slide
		// ends.
		LeanTween.moveY (shopDialogue, unlockDialoguePositions [1].transform.position.y, 0.3f).setOnComplete (() => {
			shopDialogue.transform.parent.gameObject.SetActive (false);
		});
	}

	void Update () {

	}
}
