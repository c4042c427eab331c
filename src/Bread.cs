/*
 * Draggable bread piece for a UI table. Pressing enlarges it and reparents it under newParent with
 * its drag sprite, dragging follows the mouse through the camera, and releasing hands the object
 * to TableManager.itemDroped. placeOnOriginalPosition tweens it back and restores its parent,
 * scale and sibling order. Every handler does nothing while isMovalbe is false. isUsed is cleared
 * after each return, so it must be set before the tween ends if the wrong-move sound is to be
 * skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; 

public class Bread : MonoBehaviour,IPointerUpHandler ,IDragHandler,IPointerDownHandler {

	/// Header Manager

	[Header ("Manager")]
	public TableManager tableManager;


	/// Header GameObjects

	[Header ("GameObjects")]
	public GameObject newParent;
	public GameObject oldParent;
	public GameObject originalPosition;
	public GameObject stoveOccupied;


	/// Header Transforms

	[Header ("Transforms")]
	public Vector2 size;


	/// Header Other Variables

	[Header ("Other Variables")]
	public string name;
	public bool isAvailabe;
	public bool isMovalbe;
	public bool isCooked;
	public bool isBurnt;
	public int siblingNumber;
	public bool isUsed;


	/// Header Camera

	[Header ("Camera")]
	public Camera camera;


	/// Header UI Stuff

	[Header ("UI Stuff")]
	public Sprite dragImage;

	public void OnPointerDown (PointerEventData eventData) {

		if (isMovalbe) {
			SoundManager.instance.itemPickSound (GameConstants.Volume);
			if (stoveOccupied != null) {
				stoveOccupied.GetComponent <Stove> ().doOffSmoke ();
			}
			// The size is saved before SetNativeSize changes it, so the return path can restore
			// it.
			size = transform.GetComponent <RectTransform> ().sizeDelta;
			transform.GetComponent <Image> ().color = new Color (1, 1, 1, 1);
			transform.GetComponent <Image> ().sprite = dragImage;
			transform.GetComponent <Image> ().SetNativeSize ();
			transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			transform.SetParent (newParent.transform);
		}
	 }

	public void OnDrag (PointerEventData eventData) {

		if (isMovalbe) {
			Vector3 pointer = Input.mousePosition;
			// The constant offsets shift the point above and in front of the pointer before the
			// screen point becomes a world point.
			pointer.y = pointer.y+GameConstants.ItemPlacementYPositionWhenDragging;
			pointer.z = pointer.z+GameConstants.ItemPlacementZPositionWhenDragging;
			transform.position = camera.ScreenToWorldPoint (pointer);
		}
	}

	public void OnPointerUp (PointerEventData eventData) {

		if (isMovalbe) {
			tableManager.itemDroped (gameObject);
		}
	}

	public void placeOnOriginalPosition () {

		if (isMovalbe) {
			// Parent, scale, size and sibling order are only restored when the tween completes, so
			// the item stays under newParent while it slides back.
			LeanTween.move (gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete (() => {
				transform.localScale = Vector3.one;
				transform.SetParent (oldParent.transform);
				// Only raw bread is resized and made fully transparent again; cooked or burnt
				// bread keeps its visible drag look.
				if (!isCooked && !isBurnt) {
					transform.GetComponent <RectTransform> ().sizeDelta = size;
					transform.GetComponent <Image> ().color = new Color (1, 1, 1, 0);
				}
				// The wrong-move sound plays unless something set isUsed during the drop.
				if (!isUsed) {
					SoundManager.instance.wrongMoveSound (GameConstants.Volume);
				}
				isUsed = false;
				transform.SetSiblingIndex (siblingNumber);
			});
		}
	}
}
