/*
 * Base class for drink machines whose cup is dragged to the table. Pointer down enlarges
 * objectToDrag and moves it under parent, and dragging moves it with the pointer. Pointer up
 * passes this machine to TableManager.dropDrinks. startFillingDrinks and
 * placeItemOnOriginalPosition are empty virtuals that subclasses override.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JuiceAndCoffee : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {

    //-----------Variables----------

    [Header("Variables")]
    public bool isLocked;
    public bool isMoveAble;
    public string name;
    public bool isUsed;


    //----------Sprites--------------

    [Header("Sprites")]
    public Sprite[] pouringImages;
    public Image pouring, fillingOfDrink;

    //--------------Managers---------------

    [Header("Managers")]
    public TableManager tableManager;


    //--------------Camera-------------
    [Header("Camera")]
    public Camera mainCamera;

    //---------GameObjects---------

    [Header("GameObjects")]
    public GameObject oldParent;
    public GameObject parent, basePosition, objectToDrag;
    


    public virtual void startFillingDrinks()
    {

    }

    // ---------------OnPointerDown-------------
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            SoundManager.instance.itemPickSound(GameConstants.Volume);
            // Dragging moves objectToDrag, not this object, so the machine itself stays in place.
            objectToDrag.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            objectToDrag.transform.SetParent(parent.transform);
        }
    }

    // --------------OnPointerUp----------
    public void OnPointerUp(PointerEventData eventData)
    {
        // This handler does not check isMoveAble, so dropDrinks is called on every release.
        tableManager.dropDrinks(this.transform.gameObject);
    }

    //---------------OnDrag-------------
    public void OnDrag(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            Vector3 currenttPosition = Input.mousePosition;
            // A fixed lift of 30 screen pixels above the pointer, applied before conversion to
            // world space.
            currenttPosition.y = currenttPosition.y + 30;
            currenttPosition.z = currenttPosition.z + GameConstants.ItemPlacementZPositionWhenDragging;
            objectToDrag.transform.position = mainCamera.ScreenToWorldPoint(currenttPosition);
        }
    }

    public virtual void placeItemOnOriginalPosition()
    {

    }
}
