/*
 * A draggable fruit that is invisible while it rests in its slot and becomes visible and enlarged
 * while dragged. On release, tableManager decides where it goes, and placeOnOriginalPosition
 * tweens it back, hides it again and restores its place in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Fruit : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [Header("Manager")]
    public TableManager tableManager;

    [Header("GameObjects")]
    public GameObject newParent;
    public GameObject oldParent;
    public GameObject originalPosition;

    [Header("Other Variables")]
    public string name;
    public bool isAvailabe;
    public bool isMovalbe;
    public int siblingNumber;
    public bool isUsed;

    [Header("Camera")]
    public Camera camera;

    [Header("UI Stuff")]
    public Sprite dragImage;
    
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(GameConstants.Volume);
            // Alpha is set to 1 here and back to 0 on return, so the fruit image shows only while
            // dragged.
            gameObject.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            gameObject.transform.GetComponent<Image>().sprite = dragImage;
            // The fruit is enlarged to 1.5× during the drag and reset to 1 after the return tween.
            gameObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            transform.SetParent(newParent.transform);
        }

    }
    public void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            var touchPos = Input.mousePosition;
            touchPos.y += GameConstants.ItemPlacementYPositionWhenDragging;
            touchPos.z += GameConstants.ItemPlacementZPositionWhenDragging;
            transform.position = camera.ScreenToWorldPoint(touchPos);
        }

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            tableManager.itemDroped(gameObject);
        }
    }
    /// <summary>
    /// Does nothing unless isMovalbe is true. After the tween it restores scale, parent,
    /// transparency and sibling order, plays the wrong-move sound if the fruit was not used, and
    /// resets isUsed for the next drag.
    /// </summary>
    public void placeOnOriginalPosition()
    {
        if (isMovalbe)
        {
            LeanTween.move(gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete(() => {
                gameObject.transform.localScale = Vector3.one;
                transform.SetParent(oldParent.transform);
                gameObject.transform.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                transform.SetSiblingIndex(siblingNumber);
                if (!isUsed)
                {
                    SoundManager.instance.wrongMoveSound(GameConstants.Volume);
                }
                isUsed = false;
            });
        }
    }
}
