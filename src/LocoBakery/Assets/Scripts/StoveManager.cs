/*
 * Routes an item dropped on the stove area to the first free cooking station of its kind: bakery
 * items go to a pan or the egg boiler, fry items to a small grill, bread to a toaster, and grill
 * items to a grill. Placement always hands the station a fresh Instantiate copy, while the
 * original is deactivated, made transparent, or emptied and later restored by a coroutine. If no
 * pan, small grill, toaster or grill takes the item, the matching trigger counter on the game
 * manager is set to 1. The last three methods only pass egg-container requests between the boiler
 * and the game manager.
 */
using UnityEngine;

public class StoveManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;


    [Header("Scripts")]
    public Pan[] pans;
    public SmallGrill[] smallGrills;
    public Toaster[] toaters;

    public EggBoiler eggBoiler;

    public Grill[] grills;

    //========================== FUNCITONS ============================


    // Start is called before the first frame update
    void Start()
    {

    }


    /// <summary>
    /// Component checks run in the order BakeryItems, FryItems, Bread, GrillItems, so an object
    /// carrying several is handled only by the first match. A station qualifies only when its
    /// isFree and isTriggerWithOtherItem flags are both true and the item is neither cooked nor
    /// burnt. The first qualifying station in array order wins and the method returns at once.
    /// </summary>
    public void checkIfItemCollideWithStove(GameObject Item)
    {
        if (Item.GetComponent<BakeryItems>() != null)
        {
            for (int i = 0; i < pans.Length; i++)
            {
                if (pans[i].isFree && pans[i].isTriggerWithOtherItem && !Item.GetComponent<BakeryItems>().isCooked && !Item.GetComponent<BakeryItems>().isBurnt)
                {
                    // continue skips only this pan, but every pan repeats the check, so a boiled
                    // egg never reaches a pan; it falls through to the boiler test, which rejects
                    // boiled eggs too.
                    if (Item.GetComponent<Egg>() != null && Item.GetComponent<Egg>().isBoiledEgg) { continue; }

                    GameObject clone = makeClone(Item);
                    pans[i].putItemOnPan(clone);
                    return;
                }
            }



            // The boiler takes only a raw egg that is not cooked or burnt, and only while the
            // boiler is free, triggered and not switched on. The copy is made with Instantiate
            // directly, so the reparenting, rescaling and SetNativeSize in makeClone are not
            // applied to it.
            if (eggBoiler.isBoilerFree() && eggBoiler.isTriggerWithOtherItem && !Item.GetComponent<BakeryItems>().isCooked && !Item.GetComponent<BakeryItems>().isBurnt && Item.GetComponent<Egg>() != null && !(Item.GetComponent<Egg>().isBoiledEgg) && !eggBoiler.isBoilerOn)
            {
                GameObject clone = Instantiate(Item, Item.transform.position, Quaternion.identity);
                Item.GetComponent<Egg>().isUsed = true;
                Item.SetActive(false);
                eggBoiler.placeEggInBoiler(clone);
            }


            // Reached once no pan took the item, whether or not the boiler accepted an egg above.
            gameManager.bakeryItemsTriggerCounter = 1;
        }
        else if (Item.GetComponent<FryItems>() != null)
        {

            for (int i = 0; i < smallGrills.Length; i++)
            {
                if (smallGrills[i].isFree && smallGrills[i].isTriggerWithOtherItem && !Item.GetComponent<FryItems>().isCooked && !Item.GetComponent<FryItems>().isBurnt)
                {

                    GameObject clone = Instantiate(Item, Item.transform.position, Quaternion.identity);
                    Item.GetComponent<FryItems>().isUsed = true;
                    // Alpha 0 hides the original without deactivating it, so it stays in the scene
                    // while the copy cooks; the toaster and grill branches do the same.
                    Item.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 0f);
                    smallGrills[i].fryItemsPlaceOnGrill(clone);
                    return;
                }
            }


            gameManager.fryItemsTriggerCounter = 1;

        }
        else if (Item.GetComponent<Bread>() != null)
        {

            for (int i = 0; i < toaters.Length; i++)
            {
                if (toaters[i].isFree && toaters[i].isTriggerWithOtherItem && !Item.GetComponent<Bread>().isCooked && !Item.GetComponent<Bread>().isBurnt)
                {

                    GameObject clone = Instantiate(Item, Item.transform.position, Quaternion.identity);
                    Item.GetComponent<Bread>().isUsed = true;
                    Item.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 0f);
                    toaters[i].placeBreadInToaster(clone);
                    return;
                }
            }

            gameManager.breadTriggerCounter = 1;
        }
        else if (Item.GetComponent<GrillItems>() != null)
        {

            for (int i = 0; i < grills.Length; i++)
            {
                if (grills[i].isFree && grills[i].isTriggerWithOtherItem && !Item.GetComponent<GrillItems>().isCooked && !Item.GetComponent<GrillItems>().isBurnt)
                {
                    GameObject clone = Instantiate(Item, Item.transform.position, Quaternion.identity);
                    Item.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 0f);
                    Item.GetComponent<GrillItems>().isUsed = true;
                    grills[i].placeItemOnGrill(clone);
                    return;
                }
            }

            gameManager.grillItemsTriggerCounter = 1;
        }


    }

    /// <summary>
    /// Requires item to carry BakeryItems, since the copy is reparented under its newParent. The
    /// copy gets unit scale and the sprite's native size. The original is then handled by type:
    /// eggs are deactivated, while omelette bowls, pancakes and red beans stay active. Those three
    /// are marked used and not movable, hidden, and restored by putSpoonInPot after 0.6, 1.6 or 0.6
    /// seconds respectively.
    /// </summary>
    GameObject makeClone(GameObject item)
    {
        GameObject clone = Instantiate(item, item.transform.position, Quaternion.identity);
        clone.transform.SetParent(clone.GetComponent<BakeryItems>().newParent.transform);
        clone.transform.localScale = Vector3.one;
        clone.GetComponent<UnityEngine.UI.Image>().SetNativeSize();

        if (item.GetComponent<Egg>() != null)
        {
            item.GetComponent<Egg>().isUsed = true;
            item.SetActive(false);
        }
        else if (item.GetComponent<Omllet>() != null)
        {
            item.GetComponent<Omllet>().isMovalbe = false;
            item.GetComponent<Omllet>().isEmptyBowl = true;
            item.GetComponent<Omllet>().isUsed = true;
            //if there are any ingredients on the bowl destory it
            for (int i = 0; i < clone.transform.childCount; i++)
                Destroy(clone.transform.GetChild(i).gameObject);

            // The original stays behind showing the empty bowl sprite.
            item.GetComponent<UnityEngine.UI.Image>().sprite = item.GetComponent<Omllet>().emptyBowl;
            StartCoroutine(putSpoonInPot(0.6f, item));
        }
        else if (item.GetComponent<PanCake>() != null)
        {
            item.GetComponent<PanCake>().isFull = false;
            item.GetComponent<PanCake>().isMovalbe = false;
            item.GetComponent<PanCake>().isUsed = true;
            StartCoroutine(putSpoonInPot(1.6f, item));
        }
        else if (item.GetComponent<RedBeans>() != null)
        {
            item.GetComponent<RedBeans>().isFull = false;
            item.GetComponent<RedBeans>().isMovalbe = false;
            item.GetComponent<RedBeans>().isUsed = true;
            StartCoroutine(putSpoonInPot(0.6f, item));
        }

        return clone;

    }

    /// <summary>
    /// Hides item by setting alpha to 0 and turning off raycastTarget so it cannot be grabbed
    /// during the wait. WaitForSeconds follows scaled time, so the wait pauses while Time.timeScale
    /// is 0. Afterwards it restores scale, opacity and raycasts, then re-enables movement and sends
    /// the item back to its original position, checking PanCake, RedBeans and Omllet in that order.
    /// </summary>
    System.Collections.IEnumerator putSpoonInPot(float wait, GameObject item)
    {
        item.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 0f);
        item.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
        yield return new WaitForSeconds(wait);
        item.transform.localScale = Vector3.one;
        item.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 1f);
        item.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;

        if (item.GetComponent<PanCake>() != null)
        {
            item.GetComponent<PanCake>().isMovalbe = true;
            item.GetComponent<PanCake>().placeOnOriginalPosition();
        }
        else if (item.GetComponent<RedBeans>() != null)
        {
            item.GetComponent<RedBeans>().isMovalbe = true;
            item.GetComponent<RedBeans>().placeOnOriginalPosition();
        }
        else if (item.GetComponent<Omllet>() != null)
        {
            item.GetComponent<Omllet>().isMovalbe = true;
            item.GetComponent<Omllet>().placeOnOriginalPosition();
        }

    }

    /// <summary>
    /// Pass-through: asks the egg boiler to move its boiled egg into the container.
    /// </summary>
    public void boiledEggServed()
    {
        eggBoiler.placeEggInContainer();
    }

    /// <summary>
    /// Returns whatever slot number the game manager gives for a boiled egg.
    /// </summary>
    public int eggBoiledPlaceInContainer()
    {
        return gameManager.eggBoiledPlaceInContainer();
    }
    public void placeEggInContainer(GameObject egg, int containerPlaceNumber)
    {
        gameManager.placeEggInContainer(egg, containerPlaceNumber);
    }
} // class
