/*
 * Drag-and-drop handler for grill items. It works like the fry items but enlarges the item to 1.5x
 * while it is held. Pointer down moves the item under newParent with the drag sprite, and dragging
 * makes it track the pointer. Pointer up passes the object to TableManager.itemDroped.
 * placeOnOriginalPosition tweens the item back to originalPosition, which Grill points at its own
 * fadeImage once the item is placed on it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GrillItems : MonoBehaviour,IPointerDownHandler, IDragHandler, IPointerUpHandler
{

    //--------Managers---------

    [Header("Manager")]
    public TableManager tableManager;

    //----------GameObjects------------
    [Header("GameObjects")]
    public GameObject newParent, oldParent, originalPosition, stoveOccupied;


    //------------Other Variables-------
    [Header("Other Variables")]
    public string name;
    /// <summary>
    /// isMovalbe gates each handler. Grill sets it false while cooking and true once the item is
    /// cooked.
    /// </summary>
    public bool isAvailabe, isMovalbe, isCooked, isBurnt;
    public int siblingNumber;
    public bool isUsed;

    //----------Camera----------

    [Header("Camera")]
    public Camera camera;

    //------------UI Stuff------------

    [Header("UI Stuff")]
    public Sprite dragImage;

    //--------------OnPointerDow---------
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(GameConstants.Volume);
            transform.GetComponent<Animation>().Stop();
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            transform.GetComponent<Image>().sprite = dragImage;
            // Enlarged while held; placeOnOriginalPosition sets the scale back to 1 when the item
            // lands.
            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            transform.SetParent(newParent.transform);
        }
    }

    //------------OnDrag------------
    public void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            Vector3 currenttPos = Input.mousePosition;
            currenttPos.y = currenttPos.y + GameConstants.ItemPlacementYPositionWhenDragging;
            currenttPos.z = currenttPos.z + GameConstants.ItemPlacementZPositionWhenDragging;
            this.transform.position = camera.ScreenToWorldPoint(currenttPos);
        }
    }

    //-----------OnPointerUp-----------
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(this.transform.gameObject);
        }
    }
    public void placeOnOriginalPosition()
    {
        if (isMovalbe)
        {
            LeanTween.move(this.transform.gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete(() =>
            {
                transform.localScale = Vector3.one;
                transform.SetParent(oldParent.transform);
                // Uncooked items are made transparent on return; cooked or burnt ones stay shown.
                if (!isCooked && !isBurnt)
                {
                    transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                }
                
                // If isUsed is still false, the move counts as wrong and a sound plays. It is then
                // cleared for the next drag.
                if (!isUsed)
                {
                    SoundManager.instance.wrongMoveSound(GameConstants.Volume);
                }
                isUsed = false;
                // Restores the item's original position among its siblings.
                transform.SetSiblingIndex(siblingNumber);
            });
           
        }
    }
}
