/*
 * A stove that cooks bacon and sausages. placeItemOnGrill pins the item onto this stove, starts
 * the smoke and runs startCooking. startCooking crossfades from the raw item image to the cooked
 * sprite shown on fadeImage. itemHasBeenCooked then makes the item draggable and starts burnItem,
 * which after burntTime swaps in the burnt sprite and darkens the smoke. isFree, fadeImage, smoke,
 * isItemBurnt and burntCoruitne come from the Stove base.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Grill : Stove
{

    //--------------Other Variables------------
    [Header("Other Variables")]
    public bool isTriggerWithOtherItem;

    //--------------UI Stuff-------------
    [Header("UI Stuff")]
    public Sprite sausagesCook;
    public Sprite sausagesBurnt, baconCook, baconBurnt;
    //-----------------On Trigger Enter---------
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Set by any 2D trigger contact, and cleared on exit or when an item is placed.
        isTriggerWithOtherItem = true;
    }

    //----------------On Trigger Exist---------
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }
    //-------------Place Item On Grill And Start Cooking-------

    public void placeItemOnGrill(GameObject item)
    {
        // On level 9, placing an item turns the tutorial off.
        if (stoveManager.gameManager.levelNumber == 9)
        {
            Tutorial.instance.offTutorial();
        }
        //----------Assiging Stoveoccupied Variable for bringing Back---------
        isFree = false;
        isTriggerWithOtherItem = false;
        // Pointing the item's return target at fadeImage makes placeOnOriginalPosition bring it
        // back onto this grill rather than to its first slot.
        item.GetComponent<GrillItems>().stoveOccupied = this.gameObject;
        item.GetComponent<GrillItems>().originalPosition = this.fadeImage.gameObject;
        item.transform.SetParent(this.transform);
        item.transform.localScale = Vector3.one;
        item.GetComponent<Image>().SetNativeSize();
        // The item can't be picked up until itemHasBeenCooked makes it movable again.
        item.GetComponent<GrillItems>().isMovalbe = false;
        item.GetComponent<GrillItems>().oldParent = this.gameObject;
        item.transform.position = fadeImage.transform.position;
        // Only Bacon and Sausages start cooking; any other item is parented and smokes but never
        // cooks.
        if (item.GetComponent<Bacon>() != null)
        {
            StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages,item, baconCook));
        }
        else if (item.GetComponent<Sausages>() != null)
        {
            StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages,item, sausagesCook));
        }
        smoke.gameObject.SetActive(true);
        ParticleSystem.MainModule pm = smoke.main;
        pm.startColor = new Color(1, 1, 1, GameConstants.smokeAlpha);
        // Parenting the smoke to the item makes the smoke follow the item while it is dragged.
        smoke.transform.SetParent(item.transform);
        smoke.transform.localScale = Vector3.one;
    }

    //-----------Item has been cooked----------

    public void itemHasBeenCooked(GameObject item)
    {
        item.GetComponent<GrillItems>().isCooked = true;
        item.GetComponent<GrillItems>().isMovalbe = true;
        item.GetComponent<Animation>().Play();
        if (item.GetComponent<Bacon>() != null)
        {
            item.GetComponent<Bacon>().dragImage = baconCook;
            item.GetComponent<Bacon>().name = "BC";
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, baconBurnt));
        }
        else if (item.GetComponent<Sausages>() != null)
        {
            item.GetComponent<Sausages>().name = "SS";
            item.GetComponent<Sausages>().dragImage = sausagesCook;
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, sausagesBurnt));
        }
    }
    //---------------StartCooking-------------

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
            // decreaseFading is the fraction of time left. With 4 s in total and 3 s left, the
            // item is at alpha 0.75 and fadeImage is at 0.25.
            decreaseFading = time / constantTime;
            increaseFading = 1 - decreaseFading;
            item.GetComponent<Image>().color = new Color(1, 1, 1, decreaseFading);
            fadeImage.color = new Color(1, 1, 1, increaseFading);
            yield return null;
            // Time.deltaTime is scaled, so cooking pauses while timeScale is 0.
            time -= Time.deltaTime;
            if (time <= 0)
            {
                break;
            }
        }
        // The item takes the cooked sprite itself and fadeImage is hidden again, so only one copy
        // is visible.
        item.GetComponent<Image>().sprite = fryItem;
        item.GetComponent<Image>().SetNativeSize();
        fadeImage.color = new Color(1, 1, 1, 0);
        item.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        itemHasBeenCooked(item);
        SoundManager.instance.cookSound(GameConstants.Volume);
    }
    //---------------Burn Item-----------------
    IEnumerator burnItem(float wait, GameObject item, Sprite burntForm)
    {
        isItemBurnt = false;
        yield return new WaitForSeconds(wait);
        isItemBurnt = true; SoundManager.instance.burntSound(GameConstants.Volume);
        ParticleSystem.MainModule em = smoke.main;
        em.startColor = new Color(0.1f, 0.1f, 0.1f, GameConstants.smokeAlpha);
        // If the item was destroyed during the wait, only the smoke colour and isItemBurnt change.
        if (item != null)
        {
            item.GetComponent<Image>().sprite = burntForm;
            item.GetComponent<GrillItems>().isCooked = false;
            item.GetComponent<GrillItems>().isBurnt = true;
            if (item.GetComponent<Bacon>() != null)
            {
                // The cooked name "BC" or "SS" is cleared, and isCooked is set false, once the
                // item burns.
                item.GetComponent<Bacon>().name = string.Empty;
                item.GetComponent<Bacon>().dragImage = baconBurnt;
            }
            else if (item.GetComponent<Sausages>() != null)
            {
                item.GetComponent<Sausages>().name = string.Empty;
                item.GetComponent<Sausages>().dragImage = sausagesBurnt;
            }
        }
    }

    public override void doOffSmoke()
    {
        smoke.gameObject.SetActive(false);
    }
}
