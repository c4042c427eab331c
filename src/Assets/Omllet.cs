/*
 * Runs a mixing bowl: a dropped egg is beaten into omelette mix, and the bowl then becomes
 * draggable. eggPouring locks the bowl and starts playStartAnimation, which cross-fades the egg
 * through omelletAnimation against fadeImage and unlocks dragging at the end. Drag handlers move
 * the bowl under the pointer and hand the drop to tableManager, and placeOnOriginalPosition
 * returns it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Omllet : BakeryItems
{
    [Header("Other Variables")]
    public bool isTriggerWithOtherItem;
    public bool isEmptyBowl;
    [Header("Transforms")]
    public Transform[] beaterPositions;
    public Transform[] omelletPosition;
    public Transform beater;

    [Header("UI Stuff")]
    public Sprite emptyBowl;
    public Sprite omelletEgg;
    public Sprite[] omelletAnimation;
    public Sprite omelletReady;

    public Image fadeImage;
    private void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherItem = true;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }
    /// <summary>
    /// The item is reparented into the bowl, shown as omelletEgg at omelletPosition[0], and stops
    /// receiving raycasts. Only an Egg starts mixing; any other item leaves the bowl locked.
    /// </summary>
    public void eggPouring(GameObject item)
    {
        Tutorial.instance.offTutorial();
        PlayerPrefs.SetInt(GameConstants.level1Turial + 1, 1);
        isAvailabe = false;
        isMovalbe = false;
        item.GetComponent<Image>().raycastTarget = false;
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.GetComponent<Image>().sprite = omelletEgg;
        item.GetComponent<Image>().SetNativeSize();
        item.transform.position = omelletPosition[0].position;
        if (item.GetComponent<Egg>() != null)
            StartCoroutine(playStartAnimation(item,1.0f));
    }
    /// <summary>
    /// One fade per omelletPosition entry, so omelletAnimation needs at least that many sprites.
    /// With time 1.0 a fade lasts 0.5 s in 0.1 s ticks: item alpha steps 1, 0.8, 0.6 and on while
    /// fadeImage rises, and each tick the beater jumps to a random beaterPositions slot.
    /// </summary>
    IEnumerator playStartAnimation(GameObject item,float time)
    {
        float halfTime = time / 2;
        float constantTime = halfTime;
        fadeImage.sprite = omelletAnimation[0];
        fadeImage.SetNativeSize();
        float increaseFading = 0;
        float decreaseFading = 0;
        int randomNumber = 0;

        for (int j = 0; j < omelletPosition.Length; j++)
        {
            do
            {
                SoundManager.instance.saucePouringSound(0.5f);
                randomNumber = Random.Range(0, beaterPositions.Length);
                beater.position = beaterPositions[randomNumber].position;
                decreaseFading = halfTime / constantTime;
                increaseFading = 1 - decreaseFading;
                item.GetComponent<Image>().color = new Color(1, 1, 1, decreaseFading);
                fadeImage.color = new Color(1, 1, 1, increaseFading);
                yield return new WaitForSeconds(0.1f);
                halfTime -= 0.1f;
            }
            while (halfTime > 0);
            
            // The item takes frame j and the two alphas are exchanged, then the overlay loads the
            // next frame for the following pass.
            halfTime = time / 2;
            item.GetComponent<Image>().sprite = omelletAnimation[j];
            item.GetComponent<Image>().SetNativeSize();
            item.GetComponent<Image>().color = new Color(1, 1, 1, increaseFading);
            fadeImage.color = new Color(1, 1, 1, decreaseFading);

            if (j < omelletPosition.Length - 1)
            {
                fadeImage.sprite = omelletAnimation[j + 1];
                fadeImage.SetNativeSize();
            }
        }

        // The bowl shows omelletReady, the egg object is destroyed and dragging is unlocked; the
        // hint toward tutrialObjects[6] shows only once.
        transform.GetComponent<Image>().sprite = omelletReady;
        Destroy(item);
        isMovalbe = true;
        isEmptyBowl = false;
        beater.gameObject.SetActive(false);
        if(PlayerPrefs.GetInt(GameConstants.level1Turial + 2, 0) == 0)
        {
            PlayerPrefs.SetInt(GameConstants.level1Turial + 2, 1);
            Tutorial.instance.draggingHand(transform.gameObject, tableManager.gameManager.tutrialObjects[6]);
        }
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            SoundManager.instance.itemPickSound(GameConstants.Volume);
            SoundManager.instance.itemPickSound(GameConstants.Volume);
            // stoveOccupied is set by Pan.putItemOnPan; lifting the bowl off that stove stops its
            // animation.
            if (stoveOccupied != null)
                stoveOccupied.GetComponent<Animation>().Stop();
            transform.GetComponent<Image>().sprite = dragImage;
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            transform.SetParent(newParent.transform);
        }

    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (isMovalbe)
        {
            Vector3 mousePos = Input.mousePosition;
            // The z offset gives ScreenToWorldPoint a distance in front of the camera; the y
            // offset shifts the item relative to the pointer.
            mousePos.y = mousePos.y + GameConstants.ItemPlacementYPositionWhenDragging;
            mousePos.z = mousePos.z + GameConstants.ItemPlacementZPositionWhenDragging;
            transform.position = camera.ScreenToWorldPoint(mousePos);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (isMovalbe)
            tableManager.itemDroped(transform.gameObject);
    }

    public override void placeOnOriginalPosition()
    {
        if (isMovalbe)
        {
            // On arrival an isEmptyBowl bowl resets to its empty sprite, locked but available,
            // with its beater shown; otherwise it shows omelletReady, which Pan swaps for the
            // cooked or burnt frame. If isUsed is false, the wrong-move sound plays before the
            // flag is cleared.
            LeanTween.move(transform.gameObject, originalPosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete(() => {
                transform.localScale = Vector3.one;
                if (isEmptyBowl)
                {
                    transform.GetComponent<Image>().sprite = dragEndImage;
                    isMovalbe = false;
                    isAvailabe = true;
                    beater.gameObject.SetActive(true);
                }
                else
                    transform.GetComponent<Image>().sprite = omelletReady;
                transform.SetParent(oldParent.transform);
                transform.SetSiblingIndex(siblingNumber);
                if (!isUsed)
                    SoundManager.instance.wrongMoveSound(GameConstants.Volume);
                isUsed = false;

            });
        }
    }
}
