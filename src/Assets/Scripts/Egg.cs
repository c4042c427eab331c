/*
 * Lets the player drag an egg, boiled or raw, and tween it back to its recorded slot. On drop it
 * hands the egg to tableManager, which decides where it goes, and on returning it asks eggManager
 * whether the eggs are finished.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Egg : BakeryItems
{
    [Header("Manager")]
    public EggManager eggManager;

    [Header("Other Varibales")]
    public bool isBoiledEgg;
    public int containerPlaceNumber;
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(GameConstants.Volume);
            // A raw egg sitting in the boiler stops the boiler's animation when picked up; boiled
            // eggs belong to the container and skip this.
            if (stoveOccupied != null && !isBoiledEgg)
            {
                stoveOccupied.GetComponent<Animation>().Stop();
            }
            gameObject.transform.GetComponent<Image>().sprite = dragImage;
            gameObject.transform.GetComponent<Image>().preserveAspect = true;
            // Reparenting under newParent while dragging moves the egg out of its slot's layout.
            transform.SetParent(newParent.transform);
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            // The pointer position is offset by the configured Y and Z before conversion, so the
            // egg is drawn above the finger at a set depth.
            var touchPos = Input.mousePosition;
            touchPos.y += GameConstants.ItemPlacementYPositionWhenDragging;
            touchPos.z += GameConstants.ItemPlacementZPositionWhenDragging;
            transform.position = camera.ScreenToWorldPoint(touchPos);
        }

    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(gameObject);
        }
    }
    /// <summary>
    /// After the tween, the parent, sprite and sibling order are restored. isUsed is reset so the
    /// next drop starts clean, and an unused return plays the wrong-move sound.
    /// </summary>
    public override void placeOnOriginalPosition()
    {
        LeanTween.move(gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete(() =>
        {
           eggManager.checkIfEggsFinished();
            transform.SetParent(oldParent.transform);
            gameObject.transform.GetComponent<Image>().sprite = dragEndImage;
            gameObject.transform.GetComponent<Image>().preserveAspect = false;
            transform.SetSiblingIndex(siblingNumber);
            if (!isUsed)
           {
               SoundManager.instance.wrongMoveSound(GameConstants.Volume);
            }
            isUsed = false;
        });

    }
}
