/*
 * Coffee drink that fills over time and then becomes draggable. startFillingDrinks locks movement,
 * presets the fill bar to 0.6, shows the pouring image and starts a coroutine that swaps random
 * pouring sprites every 0.1 seconds while the fill rises. When the time runs out the drink gets
 * its name, stops taking raycasts and can be moved again. placeItemOnOriginalPosition slides the
 * cup back and refills it if the dragged object has been deactivated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Coffee : JuiceAndCoffee {

	public override void startFillingDrinks () {

		isMoveAble = false;
		// The bar starts at 0.6, so the coroutine only raises it past that level.
		fillingOfDrink.fillAmount = 0.6f;
		pouring.enabled = true;
		objectToDrag.SetActive (true);
		StartCoroutine (startFilling (GameConstants.timeOffillingDrinks));
	}

	IEnumerator startFilling (float time) {

		float timeOfFilling = time;
		float ratioToIncrease = 0;
		int randomNumber = 0;
		SoundManager.instance.coffeePouringSound (GameConstants.Volume);
		while (true) {
			ratioToIncrease = time / timeOfFilling;
			float differenceFromOne = 1 - ratioToIncrease;
			// The elapsed fraction only drives the bar from 0.6 upward: for a 5-second fill the
			// bar stays at 0.6 for the first 3 seconds, then climbs towards 1.
			if (differenceFromOne >= 0.6f) {
				fillingOfDrink.fillAmount = differenceFromOne;
			}
			randomNumber = Random.Range (0, pouringImages.Length);
			pouring.sprite = pouringImages [randomNumber];
			time -= 0.1f;
			yield return new WaitForSeconds (0.1f);
			if (time <= 0) {
				break;
			}
		}
		name = "C";
		// Once filled, the object no longer catches raycasts.
		objectToDrag.GetComponent<Image> ().raycastTarget = false;
		isMoveAble = true;
		pouring.enabled = false;
	}

	public override void placeItemOnOriginalPosition () {
		
		LeanTween.move (objectToDrag, basePosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete (() => { 
			objectToDrag.transform.SetParent (oldParent.transform);
			objectToDrag.transform.SetSiblingIndex (0);
			objectToDrag.transform.localScale = Vector3.one;
			if (!isUsed) {
				SoundManager.instance.wrongMoveSound (GameConstants.Volume);
			}
			isUsed = false;
			// A dragged cup that was deactivated while away, for example after being served,
			// triggers a fresh fill.
			if (!objectToDrag.activeSelf) {
				startFillingDrinks ();
			}
		});
	}
}
