/*
 * Draggable cupcake that reports drops to TableManager.itemDroped. Pressing swaps in the drag
 * sprite with preserved aspect and reparents it under newParent, and dragging follows the mouse
 * through the camera. placeOnOriginalPosition tweens it back and, once it arrives, lets
 * CupCakeManager check the cupcakes before the sprite, parent and sibling order are restored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CupCake : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IDragHandler {

	/// Header Manager

	[Header ("Manager")]
	public TableManager tableManager;
	public CupCakeManager cupCakeManager;


	/// Header GameObjects

	[Header ("GameObjects")]
	public GameObject newParent;
	public GameObject oldParent;
	public GameObject originalPosition;


	/// Header Other Variables

	[Header ("Other Variables")]
	public string name;
	public bool isAvailabe;
	public bool isMovalbe;
	public bool isUsed;
	public int siblingNumber;


	/// Header Camera

	[Header ("Camera")]
	public Camera camera;


	/// Header UI Stuff

	[Header ("UI Stuff")]
	public Sprite dragImage;
	public Sprite dragEndImage;

	public void OnPointerDown (PointerEventData eventData) {

		if (isMovalbe) {
			SoundManager.instance.itemPickSound (GameConstants.Volume);
			// preserveAspect keeps the drag sprite from stretching to the rect, and it is turned
			// off again on return.
			transform.GetComponent <Image> ().sprite = dragImage;
			transform.GetComponent <Image> ().preserveAspect = true;
			transform.SetParent (newParent.transform);
		}
	}

	public void OnDrag (PointerEventData eventData) {

		if (isMovalbe) {
			Vector3 pointer = Input.mousePosition;
			// Same pointer offset as the other dragged items, applied in screen space before
			// converting with the camera.
			pointer.y = pointer.y + GameConstants.ItemPlacementYPositionWhenDragging;
			pointer.z = pointer.z + GameConstants.ItemPlacementZPositionWhenDragging;
			transform.position = camera.ScreenToWorldPoint (pointer);
		}
	}

	public void OnPointerUp (PointerEventData eventData) {

		if (isMovalbe) {
			tableManager.itemDroped (gameObject);
		}
	}

	/// <summary>
	/// There is no isMovalbe check here, so the return tween runs whenever this is called.
	/// </summary>
	public void placeOnOriginalPosition () {

		LeanTween.move (gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete (() => { 
			// checkIfcupCakeFinished runs before the parent and sprite are restored, so it sees
			// the cupcake still under newParent with its drag sprite.
			cupCakeManager.checkIfcupCakeFinished ();
			transform.SetParent (oldParent.transform);
			transform.GetComponent <Image> ().sprite = dragEndImage;
			transform.GetComponent <Image> ().preserveAspect = false;
			// siblingNumber puts it back in its original draw order among oldParent's children.
			transform.SetSiblingIndex (siblingNumber);
			if (!isUsed) {
				SoundManager.instance.wrongMoveSound (GameConstants.Volume);
			}
			// Clearing the flag means the next drop plays the wrong-move sound unless it is set
			// again.
			isUsed = false;
		});
	}
}
