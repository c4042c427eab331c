/*
 * Drags a bakery item out of its slot. A press plays the pick sound, stops any stove animation,
 * and makes the item opaque at 1.5 scale with its drag sprite under newParent. Dragging then
 * follows the cursor in world space. Release passes it to tableManager.itemDroped, and
 * placeOnOriginalPosition tweens it back. Nothing runs unless isMovalbe is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RedBeans : BakeryItems
{
    /// <summary>
    /// Other Variables
    /// </summary>
    [Header("Other Variables")]
    public bool isFull; 


    //WhenI srart to Drag
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            //sound play
            SoundManager.instance.itemPickSound(GameConstants.Volume);
            if (stoveOccupied != null)
            {
                stoveOccupied.GetComponent<Animation>().Stop();
            }
            transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            transform.GetComponent<Image>().sprite = dragImage;
            transform.GetComponent<Image>().SetNativeSize();
            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            // All drag setup happens on press, so even a tap without movement enlarges and
            // reparents the item before itemDroped runs on release.
            transform.SetParent(newParent.transform);
        }
    }

    //is dragging
    public override void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            Vector3 locationOfCursol = Input.mousePosition;
            locationOfCursol.y = locationOfCursol.y + GameConstants.ItemPlacementYPositionWhenDragging;
            locationOfCursol.z = locationOfCursol.z + GameConstants.ItemPlacementZPositionWhenDragging;
            transform.position = camera.ScreenToWorldPoint(locationOfCursol);
        }
    }

    //when I stop dragging
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
           tableManager.itemDroped(transform.gameObject);
        }
    }

    //pace item in his orignal position
    public override void placeOnOriginalPosition()
    {
        if (isMovalbe)
        {
            if (isFull)
            {
                transform.GetComponent<Image>().sprite = dragImage;
            }
            else
            {
                transform.GetComponent<Image>().sprite = dragEndImage;
            }
            // isFull starts false, so the first return shows dragEndImage and each later one shows
            // dragImage.
            this.isFull = true;
            transform.GetComponent<Image>().SetNativeSize();
            LeanTween.move(transform.gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete(() =>
            {
                transform.localScale = Vector3.one;
                transform.SetParent(oldParent.transform);
                if (!isCooked && !isBurnt)
                {
                    transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                }
                transform.SetSiblingIndex(siblingNumber);
            });
            // The sound check and the isUsed reset run immediately, while scale, parent,
            // transparency and sibling order are restored only when the tween completes.
            if (!isUsed)
            {
                //when an item is not placed then play this sound
                SoundManager.instance.wrongMoveSound(GameConstants.Volume);
            }
            isUsed = false;
        }
    }
    
} 
