/*
 * Base class for draggable bakery items that receive pointer down, drag and up events from the UI
 * event system. It holds the shared scene references, state flags, camera and drag sprites, while
 * every handler and placeOnOriginalPosition is an empty virtual method. Subclasses override these
 * to decide how the item moves and returns.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BakeryItems : MonoBehaviour,IPointerUpHandler,IDragHandler,IPointerDownHandler {

	/// Header Manager

	[Header ("Manager")]
	public TableManager tableManager;


	/// Header GameObjects

	[Header ("GameObjects")]
	public GameObject newParent;
	public GameObject oldParent;
	public GameObject originalPosition;
	public GameObject stoveOccupied;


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
	public Sprite dragEndImage;
	
	/// <summary>
	/// Empty here, so an item that does not override it stays where it was dropped.
	/// </summary>
	public virtual void placeOnOriginalPosition () {

	}

	public virtual void OnPointerUp (PointerEventData eventData) {

	}

	public virtual void OnPointerDown (PointerEventData eventData) {

	}

	public virtual void OnDrag (PointerEventData eventData) {
		
	}
}
