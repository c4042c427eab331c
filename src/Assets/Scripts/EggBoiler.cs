/*
 * Boils eggs in slot positions and moves them to a container. placeEggInBoiler locks a dropped egg
 * into the first free slot. A click starts BoilingStart, which waits the cooking time and then
 * calls placeEggInContainer; that hands eggs one by one to stoveManager for free container places.
 * isPositionsFreeInBoiler runs parallel to positionsinBoiler, and isBoilerOn blocks a second boil
 * while one is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EggBoiler : Stove, IPointerClickHandler
{
    [Header("Transforms")]
    public Transform[] positionsinBoiler;
    public Transform parentForEggs;
    [Header("UI Stuff")]
    public Sprite[] boilerLid;
    public Sprite eggInTray;
    public Image boilerLidImage;

    [Header("Other Variables")]
    public bool isTriggerWithOtherItem;
    public bool[] isPositionsFreeInBoiler;
    public bool isBoilerOn;
    void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherItem = true;
    }
    void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }
    /// <summary>
    /// Also stores the answer in isFree: true if at least one slot is free, false when all are
    /// taken or there are no slots.
    /// </summary>
    public bool isBoilerFree()
    {
        isFree = false;
        for (int i = 0; i < isPositionsFreeInBoiler.Length; i++)
        {
            if (isPositionsFreeInBoiler[i] == true)
            {
                isFree = true;
                return isFree;
            }
        }
        return isFree;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        Tutorial.instance.offTutorial();
        // Boiling starts once if any slot is occupied. The shake animation plays on every click
        // made while the boiler is off and holds eggs.
        if (!isBoilerOn && parentForEggs.childCount > 0)
        {
            for (int i = 0; i < positionsinBoiler.Length; i++)
            {
                if (!isPositionsFreeInBoiler[i])
                {
                    // The eggs are hidden while boiling and shown again when BoilingStart
                    // finishes.
                    parentForEggs.gameObject.SetActive(false);
                    boilerLidImage.sprite = boilerLid[0];
                    isBoilerOn = true;
                    StartCoroutine(BoilingStart(GameConstants.cookingTimeOfLargeImages));
                    break;
                }
            }
            transform.GetComponent<Animation>().Play();
        }
    }
    public void placeEggInBoiler(GameObject item)
    {
        Tutorial.instance.offTutorial();
        PlayerPrefs.SetInt(GameConstants.level2Turial + 1, 1);

        SoundManager.instance.itemPlacementSound(GameConstants.Volume);
        isTriggerWithOtherItem = false;
        // The egg's collider, raycast target and isMovalbe are all switched off, so it cannot be
        // picked up until the container re-enables them.
        item.GetComponent<BoxCollider2D>().enabled = false;
        item.GetComponent<BakeryItems>().stoveOccupied = gameObject;
        item.transform.SetParent(parentForEggs);
        item.transform.localScale = Vector3.one;
        item.GetComponent<Image>().sprite = eggInTray;
        item.GetComponent<Image>().raycastTarget = false;
        item.GetComponent<Image>().SetNativeSize();
        item.GetComponent<BakeryItems>().isMovalbe = false;
        item.GetComponent<BakeryItems>().oldParent = parentForEggs.gameObject;
        // Takes the first free slot and records it as originalPosition; if no slot is free, the
        // egg stays parented here without a slot.
        for (int i = 0; i < positionsinBoiler.Length; i++)
        {
            if (isPositionsFreeInBoiler[i])
            {
                isPositionsFreeInBoiler[i] = false;
                item.GetComponent<BakeryItems>().originalPosition = positionsinBoiler[i].gameObject;
                LeanTween.move(item, positionsinBoiler[i].position, 0.3f).setOnComplete(()=> {
                    // The tutorial hand on the boiler is shown only the first time an egg lands,
                    // and a PlayerPrefs flag records that.
                    if(PlayerPrefs.GetInt(GameConstants.level2Turial + 2, 0) == 0)
                    {
                        PlayerPrefs.SetInt(GameConstants.level2Turial + 2, 1);
                        Tutorial.instance.MoveHandOnPositionAndClick(gameObject);
                    }
                });
                break;
            }
        }

    }
    IEnumerator BoilingStart(float wait)
    {
        SoundManager.instance.EggBoilingSound(0.5f);
        yield return new WaitForSeconds(wait);
        transform.GetComponent<Animation>().Stop();
        SoundManager.instance.soundSource.Stop();
        isBoilerOn = false;
        boilerLidImage.sprite = boilerLid[1];
        parentForEggs.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        placeEggInContainer();
    }

    public void placeEggInContainer()
    {
        StartCoroutine(placeEggsIfPlaceFreeInContainer());
    }
    /// <summary>
    /// The child count is read once, and each pass takes the current last child, relying on the
    /// placed egg leaving parentForEggs. A returned place of 10 means no free container place, and
    /// that egg stays in the boiler.
    /// </summary>
    IEnumerator placeEggsIfPlaceFreeInContainer()
    {
        SoundManager.instance.cookSound(GameConstants.Volume);
        int containerPlaceNumber = 0;
        var childCount =parentForEggs.childCount;
        for (int i = 0; i < childCount; i++)
        {
            containerPlaceNumber = stoveManager.eggBoiledPlaceInContainer();
            if (containerPlaceNumber != 10)
            {
                SoundManager.instance.characterPopSound(0.5f);
                // The random 0.1–0.3 s wait staggers the eggs popping out one after another.
                yield return new WaitForSeconds(Random.Range(0.1f,0.3f));
                // The freed slot index is taken from the last child's position, assuming eggs sit
                // in slot order.
                isPositionsFreeInBoiler[parentForEggs.childCount - 1] = true;
                parentForEggs.GetChild(parentForEggs.childCount -1).GetComponent<Image>().raycastTarget = true;
                parentForEggs.GetChild(parentForEggs.childCount - 1).GetComponent<Egg>().name = "EGG";
                stoveManager.placeEggInContainer(parentForEggs.GetChild(parentForEggs.childCount - 1).gameObject, containerPlaceNumber);
            }
        }


    }
}
