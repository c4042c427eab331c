/*
 * Draggable cake slice taken from a cake whose sprite, held on parent, changes with each bite.
 * bitesRemaining is an index into biteImages: pressing raises it and shows the next cake sprite,
 * and a drop that is not served lowers it again. Once the index reaches the last sprite the slice
 * image is hidden and a ten-second clock runs, after which reloadCake resets the cake to its first
 * sprite. Drops go to TableManager.itemDroped, and isServed and isUsed are cleared after each
 * return.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Cake : MonoBehaviour,IPointerDownHandler,IDragHandler,IPointerUpHandler {

	/// Header Manager

	[Header ("Manager")]
	public TableManager tableManager;


	/// Header GameObjects

	[Header ("GameObjects")]
	public GameObject newParent;
	public GameObject oldParent;
	public GameObject parent;
	public GameObject originalPosition;
	public GameObject clock;
	public Image greenBarOfClock;
	public ParticleSystem particles;


	/// Header Other Variables

	[Header ("Other Variables")]
	public string name;
	public bool isAvailabe;
	public bool isMovalbe;
	public bool isServed;
	public Vector2 size;
	public bool isUsed;


	/// Header Camera

	[Header ("Camera")]
	public Camera camera;


	/// Header UI stuff

	[Header ("UI Stuff")]
	public Sprite[] biteImages;
	/// <summary>
	/// Starts at 0 and is reset to 0 by reloadCake; it must stay inside biteImages, or the sprite
	/// lookups throw.
	/// </summary>
	public int bitesRemaining;

	public void OnPointerDown (PointerEventData eventData) {
		
		// The limit is Length-1, so with four sprites a press works at indices 0, 1 and 2 and
		// moves the index to at most 3, the last sprite.
		if (isMovalbe && bitesRemaining<biteImages.Length-1) {
			bitesRemaining++;
			parent.GetComponent <Image> ().sprite = biteImages [bitesRemaining];
			SoundManager.instance.itemPickSound (GameConstants.Volume);
			size = transform.GetComponent <RectTransform> ().sizeDelta;
			transform.GetComponent <Image> ().color = new Color (1, 1, 1, 1);
			transform.GetComponent <Image> ().SetNativeSize ();
			transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			transform.SetParent (newParent.transform);
		}
	}

	public void OnDrag (PointerEventData eventData) {
		
		// Drag and drop only check Length, so they still work once the index has reached the last
		// sprite.
		if (isMovalbe && bitesRemaining<biteImages.Length) {
			Vector3 pointer = Input.mousePosition;
			pointer.y = pointer.y+GameConstants.ItemPlacementYPositionWhenDragging;
			pointer.z = pointer.z+GameConstants.ItemPlacementZPositionWhenDragging;
			transform.position = camera.ScreenToWorldPoint (pointer);
		}
	}

	public void OnPointerUp (PointerEventData eventData) {
		if (isMovalbe && bitesRemaining<biteImages.Length) {
			tableManager.itemDroped (gameObject);
		}
	}

	public void placeOnOriginalPosition () {

		if (isMovalbe) {
			transform.GetComponent <Image> ().SetNativeSize ();
			LeanTween.move (gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete (() => {
				if (!isServed) {
					// An unserved slice returns its bite: with four sprites, index 2 goes back to
					// 1 and the earlier cake sprite is shown.
					bitesRemaining--;
					parent.GetComponent <Image> ().sprite = biteImages [bitesRemaining];
				} else {
					parent.GetComponent <Image> ().sprite = biteImages [bitesRemaining];
				}
				// With four sprites, a served slice at index 3 ends the cake, hiding the draggable
				// image until reloadCake enables it again.
				if (bitesRemaining == biteImages.Length - 1) {
					transform.GetComponent <Image> ().enabled = false;
					StartCoroutine (runClockAnimation (10));
				}
				if (!isUsed) {
					SoundManager.instance.wrongMoveSound (GameConstants.Volume);
				}
				isUsed = false;
				isServed = false;
				transform.localScale = Vector3.one;
				transform.SetParent (oldParent.transform);
				transform.GetComponent <Image> ().color = new Color (1, 1, 1, 0);
				transform.GetComponent <RectTransform> ().sizeDelta = size;
			});
		}
	}

	/// <summary>
	/// Shows the clock with a short pop, then empties greenBarOfClock in 0.1-second steps from 1
	/// towards 0. For a 10-second call that is about 100 steps, with fillAmount falling by about
	/// 0.01 each step.
	/// </summary>
	IEnumerator runClockAnimation (float time) {

		clock.SetActive (true);
		LeanTween.scale (clock, new Vector3 (1.1f, 1.1f, 1.1f), 0.1f).setOnComplete (() => {
			LeanTween.scale (clock, new Vector3 (1f, 1f, 1f), 0.1f);
		});
		yield return new WaitForSeconds (0.3f);
		float constantTime = time;
		while (true) {
			float decreasingRatio = time / constantTime;
			greenBarOfClock.fillAmount = decreasingRatio;
			time -= 0.1f;
			yield return new WaitForSeconds (0.1f);
			if (time <= 0) {
				break;
			}
		}
		// Once the bar is empty the clock pops again, then hides, and the particles play at its
		// position while the cake reloads.
		LeanTween.scale (clock, new Vector3 (1.1f, 1.1f, 1.1f), 0.1f).setOnComplete (() => {
			LeanTween.scale (clock, new Vector3 (1f, 1f, 1f), 0.1f).setOnComplete (() => {
				clock.SetActive (false);
				particles.transform.position = clock.transform.position;
				particles.gameObject.SetActive (true);
				reloadCake ();
			});
		});
		// The 3-second wait counts from the start of the final pop, so the particles stay visible
		// for about 2.8 seconds after the 0.2 seconds of scaling.
		yield return new WaitForSeconds (3);
		particles.gameObject.SetActive (false);
	}

	public void reloadCake () {

		// Resetting the index to 0 allows presses again, since 0 is below Length-1.
		bitesRemaining = 0;
		parent.GetComponent <Image> ().sprite = biteImages [bitesRemaining];
		LeanTween.scale (parent, new Vector3 (1.1f, 1.1f, 1.1f), 0.1f).setOnComplete (() => {
			LeanTween.scale (parent, new Vector3 (1f, 1f, 1f), 0.1f).setOnComplete (() => {
				transform.GetComponent <Image> ().enabled = true;
			});
		});
	}
}
