/*
 * Cooks onion, tomato and broccoli items on a grill slot. fryItemsPlaceOnGrill locks the item over
 * fadeImage and starts startCooking, which cross-fades raw into cooked over
 * cookingTimeOfLargeImages seconds and then calls itemHasBeenCooked. That makes the item draggable
 * again and starts burnItem, whose handle is kept in burntCoruitne. If the item is still there
 * after burntTime seconds, it switches to its burnt sprite and the smoke darkens. The trigger
 * handlers only track whether something overlaps the grill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// item can be cooked on this grill
/// </summary>
public class SmallGrill : Stove
{
    /// <summary>
    /// Other Variables
    /// </summary>
    [Header("Other Variables")]
    public bool isTriggerWithOtherItem;

    /// <summary>
    /// UI Stuff
    /// </summary>
    [Header("UI Stuff")]
    public Sprite tomatoCook;
    public Sprite tomatoBurnt;
    public Sprite onionCook;
    public Sprite onionBurnt;
    public Sprite brocolyCook;
    public Sprite brocolyBurnt;
    




    //if toaster collide with some item than it is true
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any enter sets the flag and any exit clears it, with no count, so with two overlapping
        // items the first exit already clears it.
        isTriggerWithOtherItem = true;
    }

    //if toaster unCollide with some item than it is false
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }

    //place item on toaster end cook it
    public void fryItemsPlaceOnGrill(GameObject item)
    {
        // Marks the grill as occupied while the item cooks.
        isFree = false;
        Tutorial.instance.offTutorial();
        isTriggerWithOtherItem = false;
        item.GetComponent<FryItems>().stoveOccupied = transform.gameObject;
        item.GetComponent<FryItems>().originalPosition = fadeImage.gameObject;
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.GetComponent<Image>().SetNativeSize();
        // The item cannot be dragged while cooking; itemHasBeenCooked sets isMovalbe back to true.
        item.GetComponent<FryItems>().isMovalbe = false;
        item.GetComponent<FryItems>().oldParent = transform.gameObject;
        item.transform.position = fadeImage.transform.position;
      
            // Only Onion, Tomato and Brocoly get a cooking coroutine; any other FryItems stays
            // parked and locked, though the smoke still starts.
            if (item.GetComponent<Onion>() != null)
            {
                StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item, onionCook));

            }
            else if (item.GetComponent<Tomato>() != null)
            {
                StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item, tomatoCook));

            }
            else if (item.GetComponent<Brocoly>() != null)
            {
                StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item, brocolyCook));

            }

       
        smoke.gameObject.SetActive(true);
        var col = smoke.main;
        col.startColor = new Color(1f, 1f, 1f, GameConstants.smokeAlpha);
        // Parenting the smoke to the item makes the smoke follow the item when it is dragged off
        // the grill.
        smoke.transform.SetParent(item.transform);
        smoke.transform.localScale = Vector3.one;
    }

    //do after cooking complete
    public void itemHasBeenCooked(GameObject item)
    {
        item.GetComponent<FryItems>().isCooked = true;
        item.GetComponent<FryItems>().isMovalbe = true;
        item.GetComponent<Animation>().Play();
        if (item.GetComponent<Onion>() != null)
        {
            item.GetComponent<Onion>().dragImage = onionCook;
            item.GetComponent<Onion>().name = "ON";

            // The burn timer starts only once cooking ends, and storing it in burntCoruitne
            // replaces any earlier handle.
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, onionBurnt));
        }
        else if (item.GetComponent<Tomato>() != null)
        {

            item.GetComponent<Tomato>().name = "T";

            item.GetComponent<Tomato>().dragImage = tomatoCook;
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, tomatoBurnt));
        }
        else if (item.GetComponent<Brocoly>() != null)
        {

            item.GetComponent<Brocoly>().name = "BR";
            item.GetComponent<Brocoly>().dragImage = brocolyCook;
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, brocolyBurnt));
        }

    }

    //fading effect while onItem raw form is faded and cook form is in
    IEnumerator startCooking(float time, GameObject item, Sprite fryItem)
    {
        float constantTime = time;
        fadeImage.sprite = fryItem;
        fadeImage.SetNativeSize();
        float increaseFading = 0;
        float decreaseFading = 0;
        SoundManager.instance.grillSound(GameConstants.Volume);
        while (true)
        {
            // Alpha follows the time left: with time 4, after 1 s the raw item is at 0.75 and
            // fadeImage at 0.25, and after 4 s they are at 0 and 1.
            decreaseFading = time / constantTime;
            increaseFading = 1 - decreaseFading;
            item.GetComponent<Image>().color = new Color(1, 1, 1, decreaseFading);
            fadeImage.color = new Color(1, 1, 1, increaseFading);
            // Yielding null waits one frame, and deltaTime is subtracted after it, so the fade
            // length does not depend on frame rate.
            yield return null;
            time = time - Time.deltaTime;
            if (time <= 0)
            {
                break;
            }
        }
       
        // After the fade, the cooked sprite moves onto the item itself and fadeImage goes back to
        // transparent.
        item.GetComponent<Image>().sprite = fryItem;
        item.GetComponent<Image>().SetNativeSize();
        fadeImage.color = new Color(1, 1, 1, 0);
        item.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        itemHasBeenCooked(item);
       
       
        SoundManager.instance.cookSound(GameConstants.Volume);
    }

    //If item not removed after sometime burnout coruitine starts and burn the item
    IEnumerator burnItem(float wait, GameObject item, Sprite burntForm)
    {
        isItemBurnt = false;
        yield return new WaitForSeconds(wait);
        // The flag is set even if the item was already taken away; the smoke darkens either way.
        isItemBurnt = true;
        SoundManager.instance.burntSound(GameConstants.Volume);
        var col = smoke.main;
        col.startColor = new Color(0.1f, 0.1f, 0.1f, GameConstants.smokeAlpha);
        // Unity's null check is also true for a destroyed GameObject, so a removed item is skipped
        // while the flag and smoke still change.
        if (item != null)
        {
            item.GetComponent<Image>().sprite = burntForm;
            item.GetComponent<FryItems>().isCooked = false;
            item.GetComponent<FryItems>().isBurnt = true;
            if (item.GetComponent<Onion>() != null)
            {
                item.GetComponent<Onion>().name = string.Empty;
                item.GetComponent<Onion>().dragImage = onionBurnt;
            }
            else if (item.GetComponent<Tomato>() != null)
            {

                item.GetComponent<Tomato>().name = string.Empty;
                item.GetComponent<Tomato>().dragImage = tomatoBurnt;
            }
            else if (item.GetComponent<Brocoly>() != null)
            {
                item.GetComponent<Brocoly>().name = string.Empty;
                item.GetComponent<Brocoly>().dragImage = brocolyBurnt;
            }
        }
    }

    /// <summary>
    /// do off the smoke
    /// </summary>
    public override void doOffSmoke()
    {
        // Deactivates whatever smoke system is assigned, even while it is parented under an item.
        smoke.gameObject.SetActive(false);
    }
}
