using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// item can be cooked on this toaster
/// </summary>
public class Toaster : Stove
{
   

    /// <summary>
    /// Other Variables
    /// </summary>
    [Header("Other Variables")]
    public bool isTriggerWithOtherItem;

    /// <summary>
    /// TransForms
    /// </summary>
    [Header("TransForms")]
    public Transform[] slicePositions;

    /// <summary>
    /// UI Stuff
    /// </summary>
    [Header("UI Stuff")]
    public Sprite rawSlice;
    public Sprite[] sliceCook;
    public Sprite[] sliceBurnt;

    //if toaster collide with some item than it is true
    private void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherItem = true;
    }

    //if toaster unCollide with some item than it is false
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }


    //place item on fir and cook it
    public void placeBreadInToaster(GameObject item)
    {
        isFree = false;

        SoundManager.instance.itemPlacementSound(GameConstants.Volume);

        isTriggerWithOtherItem = false;

        item.GetComponent<Bread>().stoveOccupied = transform.gameObject;
        // The last slice position is where the bread enters and is also its home if it is dropped
        // nowhere. slicePositions needs at least two entries.
        item.GetComponent<Bread>().originalPosition = slicePositions[slicePositions.Length - 1].gameObject;
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.GetComponent<Bread>().isMovalbe = false;
        item.GetComponent<Bread>().oldParent = transform.gameObject;
        item.transform.position = slicePositions[slicePositions.Length - 1].position;
        item.GetComponent<Image>().sprite = rawSlice;
        item.GetComponent<Image>().SetNativeSize();
        // The bread drops to slicePositions[0].y first. Cooking starts only after that 0.1 s move
        // ends.
        LeanTween.moveY(item, slicePositions[0].position.y, 0.1f).setOnComplete(() =>
        {
            StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item, sliceCook[0]));
        }); 
        // Unlike the grill, the smoke stays on the toaster and is not reparented to the bread.
        smoke.gameObject.SetActive(true);
        var col = smoke.main;
        col.startColor = new Color(1f, 1f, 1f, GameConstants.smokeAlpha);
    }

    //do after cooking complete
    public void itemHasBeenCooked(GameObject item)
    {

        item.GetComponent<Bread>().isCooked = true;
        item.GetComponent<Bread>().isMovalbe = true;
        // sliceCook[0] is shown in the slot; sliceCook[1] is the sprite used while the bread is
        // dragged.
        item.GetComponent<Bread>().dragImage = sliceCook[1];
        item.GetComponent<Bread>().name = "B";
        // The burn wait starts only after the pop-up move has finished.
        burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, sliceBurnt[0]));
    }

    //fading effect while onItem raw form is faded and cook form is in
    IEnumerator startCooking(float time, GameObject item, Sprite fryItem)
    {
        // No cross-fade here: the bread waits the full cooking time, then pops up to
        // slicePositions[1].y.
        yield return new WaitForSeconds(time);//wait for cooking
        SoundManager.instance.toasterCookSound(GameConstants.Volume);
        LeanTween.moveY(item, slicePositions[1].position.y, 0.1f).setOnComplete(() =>
        {
            //when cooking complete  change its sprite
            item.GetComponent<Image>().sprite = fryItem;
            item.GetComponent<Image>().SetNativeSize();
            // Moves the bread to the last sibling so it draws on top. The index is stored so a
            // returned bread goes back to the same place.
            item.GetComponent<Bread>().siblingNumber = item.transform.parent.childCount - 1;
            item.transform.SetSiblingIndex(item.GetComponent<Bread>().siblingNumber);
            itemHasBeenCooked(item);
        });
    }
    
    //If item not removed after sometime burnout coruitine starts and burn the item
    IEnumerator burnItem(float wait, GameObject item, Sprite burntForm)
    {
        isItemBurnt = false;
        yield return new WaitForSeconds(wait);
        isItemBurnt = true;
        SoundManager.instance.burntSound(GameConstants.Volume);
        var col = smoke.main;
        col.startColor = new Color(0.1f, 0.1f, 0.1f, GameConstants.smokeAlpha);
        if (item != null)
        {
            // sliceBurnt[0] is shown in the slot; sliceBurnt[1] is the sprite used while dragging.
            item.GetComponent<Image>().sprite = burntForm;
            item.GetComponent<Bread>().isCooked = false;
            // The name is cleared on burning; only cooked bread keeps "B".
            item.GetComponent<Bread>().name = string.Empty;
            item.GetComponent<Bread>().isBurnt = true;
            item.GetComponent<Bread>().dragImage = sliceBurnt[1];
        }

    }

    /// <summary>
    /// do off the smoke
    /// </summary>
    public override void doOffSmoke()
    {
        smoke.gameObject.SetActive(false);
    }

}
