/*
 * Disposes of an item passed in while something overlaps the bin's trigger, and charges coins for
 * it. The trigger callbacks keep an overlap flag and swap the bin sprite.
 * checkIfItemOnTrashThenTrashIt reads that flag and passes the item on if it carries one of eight
 * handled item components; otherwise it resets the GameManager's per-category trigger counters.
 * doChangesAfterTrashItem frees the stove or egg slot the item held, destroys or hides it, and
 * starts closeBin, which subtracts coins, animates the penalty text and restores the bin sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Trash : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;
    /// <summary>
    /// positions[0] is where the penalty text is tweened to, and positions[1] is where it is put
    /// back once hidden, so both entries must be assigned.
    /// </summary>
    [Header("Positions")]
    public Transform[] positions;
    [Header("Other Varibales")]
    public bool isTriggerWithOtherObject;
    /// <summary>
    /// binImages[0] is shown while something overlaps, and binImages[1] after exit and again 0.3 s
    /// into closeBin; the bin needs an Image on the same object.
    /// </summary>
    [Header("UI Stuff")]
    public Sprite[] binImages;
    public Text subtractCoinsText;

    private void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherObject = true;
        transform.GetComponent<Image>().sprite = binImages[0];
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherObject = false;
        transform.GetComponent<Image>().sprite = binImages[1];
    }

    /// <summary>
    /// With no overlap, or when the object has none of the handled components, nothing is removed
    /// and only the GameManager counters are reset. A matching item still may not be removed: an
    /// uncooked FryItems object reaches doChangesAfterTrashItem and is left untouched, and on that
    /// path no counters are reset and no coins are taken.
    /// </summary>
    public void checkIfItemOnTrashThenTrashIt(GameObject itemForTrash)
    {
        if(isTriggerWithOtherObject)
        {
            // Cleared before dispatch so that a second call without a new trigger enter takes the
            // setTriggers path instead of trashing again.
            isTriggerWithOtherObject = false;
            if (itemForTrash.GetComponent<BakeryItems>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<FryItems>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<Bread>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<JuiceAndCoffee>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<GrillItems>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<Fruit>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<Cake>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else if (itemForTrash.GetComponent<CupCake>() != null)
            {
                doChangesAfterTrashItem(itemForTrash);
            }
            else
            {
                setTriggers();
            }
        }
        else
        {
            setTriggers();
        }
    }

    /// <summary>
    /// Writes fixed values into the GameManager trigger counters: 3 for bakery items and 2 for
    /// every other category.
    /// </summary>
    void setTriggers()
    {
        gameManager.bakeryItemsTriggerCounter = 3;
        gameManager.fryItemsTriggerCounter = 2;
        gameManager.breadTriggerCounter = 2;
        gameManager.coffeeAndJuicerTriggerCounter = 2;
        gameManager.grillItemsTriggerCounter = 2;
        gameManager.fruitTriggerCounter = 2;
        gameManager.cakeTriggerCounter = 2;
        gameManager.cupCakeTriggerCounter = 2;
    }

    /// <summary>
    /// Branches on the first matching component in the order bakery, fry, bread, grill, drink,
    /// fruit, cake, cupcake. Stove-cooked kinds are removed only when cooked or burnt, and are
    /// destroyed; drinks, fruit, cakes and cupcakes are always removed but only hidden and flagged
    /// isUsed. Every removal ends in closeBin, so each one costs coins.
    /// </summary>
    void doChangesAfterTrashItem(GameObject itemForTrash)
    {
        if (itemForTrash.GetComponent<BakeryItems>() != null)
        {
            // Only a cooked or burnt item leaves its stove, and the stove is then marked free to
            // take a new item.
            if (itemForTrash.GetComponent<BakeryItems>().isCooked || itemForTrash.GetComponent<BakeryItems>().isBurnt)
            {
                itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().isFree = true;
                // The stove's burn coroutine is stopped only while the stove reports that the item
                // has not burnt yet.
                if (!(itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().isItemBurnt))
                {
                    StopCoroutine(itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForTrash.GetComponent<BakeryItems>().isUsed = true;
                itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                // Smoke is switched off, moved back under the stove's parentOfSmoke and placed at
                // the stove's fadeImage before the item is destroyed.
                itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.SetParent(itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().parentOfSmoke.transform);
                itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.position = itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().fadeImage.transform.position;
                Destroy(itemForTrash);
                StartCoroutine(closeBin());
            }
            else if(itemForTrash.GetComponent<Egg>() != null)
            {
                // An uncooked bakery item is still removed if it is a boiled egg: its EggContainer
                // slot, indexed by containerPlaceNumber, is freed and boiledEggServed is called.
                // Any other uncooked bakery item, including an unboiled egg, stays.
                if(itemForTrash.GetComponent<Egg>().isBoiledEgg)
                {
                    itemForTrash.GetComponent<BakeryItems>().stoveOccupied.GetComponent<EggContainer>().isPoistionFree[itemForTrash.GetComponent<Egg>().containerPlaceNumber] = true;
                    gameManager.boiledEggServed();
                    Destroy(itemForTrash);
                    StartCoroutine(closeBin());

                }
            }
        }
        else if (itemForTrash.GetComponent<FryItems>() != null)
        {
            // Same stove release as the bakery branch: free the stove, stop a pending burn, mark
            // used, reset the smoke, destroy, then charge.
            if (itemForTrash.GetComponent<FryItems>().isCooked || itemForTrash.GetComponent<FryItems>().isBurnt)
            {
                itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().isFree = true;
                if (!(itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().isItemBurnt))
                {
                    StopCoroutine(itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForTrash.GetComponent<FryItems>().isUsed = true;
                itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.SetParent(itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().parentOfSmoke.transform);
                itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.position = itemForTrash.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().fadeImage.transform.position;
                Destroy(itemForTrash);
                StartCoroutine(closeBin());
            }
        }
        else if (itemForTrash.GetComponent<Bread>() != null)
        {
            // Bread is released from its stove too, but its smoke is only switched off, not
            // re-parented or moved.
            if (itemForTrash.GetComponent<Bread>().isCooked || itemForTrash.GetComponent<Bread>().isBurnt)
            {
                itemForTrash.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().isFree = true;
                itemForTrash.GetComponent<Bread>().isUsed = true;
                if (!(itemForTrash.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().isItemBurnt))
                {
                    StopCoroutine(itemForTrash.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForTrash.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                Destroy(itemForTrash);
                StartCoroutine(closeBin());
            }
        }
        else if (itemForTrash.GetComponent<GrillItems>() != null)
        {
            if (itemForTrash.GetComponent<GrillItems>().isCooked || itemForTrash.GetComponent<GrillItems>().isBurnt)
            {
                itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().isFree = true;
                if (!(itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().isItemBurnt))
                {
                    StopCoroutine(itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForTrash.GetComponent<GrillItems>().isUsed = true;
                itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.SetParent(itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().parentOfSmoke.transform);
                itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.position = itemForTrash.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().fadeImage.transform.position;
                Destroy(itemForTrash);
                StartCoroutine(closeBin());
            }
        }
        else if (itemForTrash.GetComponent<JuiceAndCoffee>() != null)
        {
            // Drinks are not destroyed; the object in objectToDrag is deactivated and the item is
            // marked used.
            itemForTrash.GetComponent<JuiceAndCoffee>().objectToDrag.SetActive(false);
            itemForTrash.GetComponent<JuiceAndCoffee>().isUsed = true;
            StartCoroutine(closeBin());
        }
        else if (itemForTrash.GetComponent<Fruit>() != null)
        {
            itemForTrash.GetComponent<Fruit>().isUsed = true;
            // Fruit stays active, but its Image alpha is set to 0 so it becomes invisible.
            itemForTrash.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            StartCoroutine(closeBin());
        }
        else if(itemForTrash.GetComponent<Cake>() != null)
        {
            // A trashed cake is flagged both served and used, then hidden by alpha like fruit.
            itemForTrash.GetComponent<Cake>().isServed = true;
            itemForTrash.GetComponent<Cake>().isUsed = true;
            itemForTrash.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            StartCoroutine(closeBin());
        }
        else if (itemForTrash.GetComponent<CupCake>() != null)
        {
            itemForTrash.GetComponent<CupCake>().isUsed = true;
            // Cupcakes are deactivated rather than made transparent.
            itemForTrash.SetActive(false);
            StartCoroutine(closeBin());
        }
    }

    /// <summary>
    /// Subtracts 10 coins through the GameManager and sends subtractCoinsText toward positions[0]
    /// over 1 s. The two waits add up to that same 1 s: at 0.3 s the bin sprite switches to
    /// binImages[1], and at 1.0 s the text is hidden and snapped back to positions[1] for the next
    /// use.
    /// </summary>
    IEnumerator closeBin()
    {
        gameManager.subtractCoins(10);
        subtractCoinsText.gameObject.SetActive(true);
        LeanTween.move(subtractCoinsText.gameObject,positions[0].position , 1.0f);
        yield return new WaitForSeconds(0.3f);
        transform.GetComponent<Image>().sprite = binImages[1];
        yield return new WaitForSeconds(0.7f);
        subtractCoinsText.gameObject.SetActive(false);
        subtractCoinsText.transform.position = positions[1].position;
    }
}
