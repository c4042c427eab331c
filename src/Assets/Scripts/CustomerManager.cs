/*
 * Matches food dropped on a customer against what that customer ordered and cleans up after each
 * delivery. A dropped item is compared by name with a customer's itemNames list, or with the
 * single smallBoxItemName for cakes and cupcakes. The first triggered customer with a matching
 * entry receives it, that entry becomes "Garbage" so it cannot match again, and the item's stove,
 * egg slot or image is released. Sending customers, time-out handling and level-time checks are
 * passed on to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class CustomerManager : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    [Header("Scripts")]
    public Customer[] customers;
    public void sendCustomers(int number,JsonData data)

    {
        // Random.Range with int bounds excludes the upper bound, so orderBoxNumber is 0 to 4;
        // below level 3 it is drawn from 2 to 4, so boxes 0 and 1 are never picked there.
        int orderBoxNumber = Random.Range(0, 5);

        if(gameManager.levelNumber <3)
        {
            orderBoxNumber = Random.Range(2, 5);
        }
        customers[number].sendCustomer(data, orderBoxNumber);
    }

    public void checkIfItemThrowOnCustomer(GameObject item)
    {
        // Customers are scanned in array order and each itemNames entry in list order, testing six
        // item component types in a fixed order. The first match returns at once, so one drop
        // fills at most one order entry, and only customers with isObjectTriggered set can match.
        for (int i = 0; i < customers.Length; i++)
        {
            for (int j = 0; j < customers[i].itemNames.Count; j++)
            {
                // Component.name is the GameObject's name, so an order entry must equal the
                // object's name exactly; string.Equals here is case-sensitive.
                if (item.GetComponent<BakeryItems>() != null && customers[i].isObjectTriggered && customers[i].itemNames[j].Equals(item.GetComponent<BakeryItems>().name))
                {
                    customers[i].itemRecieved(item.GetComponent<BakeryItems>().name);
                    doChangesAfterItemRecieved(item, i, j);
                    return;
                }
                else if(item.GetComponent<FryItems>() != null && customers[i].isObjectTriggered && customers[i].itemNames[j].Equals(item.GetComponent<FryItems>().name))
                {
                    customers[i].itemRecieved(item.GetComponent<FryItems>().name);
                    doChangesAfterItemRecieved(item, i, j);
                    return;
                }
                else if(item.GetComponent<Bread>() != null && customers[i].isObjectTriggered && customers[i].itemNames[j].Equals(item.GetComponent<Bread>().name))
                {
                    customers[i].itemRecieved(item.GetComponent<Bread>().name);
                    doChangesAfterItemRecieved(item, i, j);
                    return;
                }
                else if(item.GetComponent<JuiceAndCoffee>() != null && customers[i].isObjectTriggered && customers[i].itemNames[j].Equals(item.GetComponent<JuiceAndCoffee>().name))
                {
                    customers[i].itemRecieved(item.GetComponent<JuiceAndCoffee>().name);
                    doChangesAfterItemRecieved(item, i, j);
                    return;
                }
                else if(item.GetComponent<GrillItems>() != null && customers[i].isObjectTriggered && customers[i].itemNames[j].Equals(item.GetComponent<GrillItems>().name))
                {
                    customers[i].itemRecieved(item.GetComponent<GrillItems>().name);
                    doChangesAfterItemRecieved(item, i, j);
                    return;
                }
                else if(item.GetComponent<Fruit>() != null && customers[i].isObjectTriggered && customers[i].itemNames[j].Equals(item.GetComponent<Fruit>().name))
                {
                    customers[i].itemRecieved(item.GetComponent<Fruit>().name);
                    doChangesAfterItemRecieved(item, i, j);
                    return;
                }
                else
                {
                    // Every entry that fails to match resets all six per-type trigger counters on
                    // GameManager, so a later match in the same scan still comes after those
                    // resets.
                    setTriggers();
                }

            }
        }
    }

    void setTriggers()
    {
        gameManager.bakeryItemsTriggerCounter = 4;
        gameManager.fryItemsTriggerCounter = 3;
        gameManager.breadTriggerCounter = 3;
        gameManager.coffeeAndJuicerTriggerCounter = 1;
        gameManager.grillItemsTriggerCounter = 3;
        gameManager.fruitTriggerCounter = 1;
    }

    void doChangesAfterItemRecieved(GameObject itemForChanging, int customerNumber, int itemNumber)
    {
        // Writing "Garbage" over the matched entry keeps that slot from matching a later drop, and
        // clearing isObjectTriggered stops this customer matching again while the flag stays
        // false.
        customers[customerNumber].itemNames[itemNumber] = "Garbage";
        customers[customerNumber].isObjectTriggered = false;
        // A stove-cooked bakery item is released only when it is cooked or burnt, and an Egg only
        // when boiled; an item in neither state stays in the scene.
        if (itemForChanging.GetComponent<BakeryItems>()!=null)
        {
            if (itemForChanging.GetComponent<BakeryItems>().isCooked || itemForChanging.GetComponent<BakeryItems>().isBurnt)
            {
                itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().isFree = true;
                if (!itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().isItemBurnt)
                {
                    StopCoroutine(itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForChanging.GetComponent<BakeryItems>().isUsed = true;
                itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                // The smoke is moved under parentOfSmoke and onto fadeImage's position before
                // Destroy, so it is not part of the destroyed item's hierarchy even if it had been
                // parented there.
                itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.SetParent(itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().parentOfSmoke.transform);
                itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.position = itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<Stove>().fadeImage.transform.position;
                Destroy(itemForChanging);
            }
            else if(itemForChanging.GetComponent<Egg>() !=null && itemForChanging.GetComponent<Egg>().isBoiledEgg)
            {
                // A boiled egg sits in an EggContainer rather than a Stove, so its slot at
                // containerPlaceNumber is marked free and GameManager is told through
                // boiledEggServed.
                itemForChanging.GetComponent<BakeryItems>().stoveOccupied.GetComponent<EggContainer>().isPoistionFree[itemForChanging.GetComponent<Egg>().containerPlaceNumber] = true;
                gameManager.boiledEggServed();
                Destroy(itemForChanging);
            }
        }
        else if(itemForChanging.GetComponent<FryItems>()!=null)
        {
            if (itemForChanging.GetComponent<FryItems>().isCooked || itemForChanging.GetComponent<FryItems>().isBurnt)
            {
                itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().isFree = true;
                if (!itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().isItemBurnt)
                {
                    StopCoroutine(itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForChanging.GetComponent<FryItems>().isUsed = true;
                itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.SetParent(itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().parentOfSmoke.transform);
                itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.position = itemForChanging.GetComponent<FryItems>().stoveOccupied.GetComponent<Stove>().fadeImage.transform.position;
                Destroy(itemForChanging);
            }
        }
        else if(itemForChanging.GetComponent<Bread>()!=null)
        {
            // Bread frees its stove and switches off the smoke like the other cooked items, but
            // its smoke is neither moved under parentOfSmoke nor repositioned.
            if (itemForChanging.GetComponent<Bread>().isCooked || itemForChanging.GetComponent<Bread>().isBurnt)
            {
                itemForChanging.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().isFree = true;
                if (!itemForChanging.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().isItemBurnt)
                {
                    StopCoroutine(itemForChanging.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForChanging.GetComponent<Bread>().isUsed = true;
                itemForChanging.GetComponent<Bread>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                Destroy(itemForChanging);
            }
        }
        else if(itemForChanging.GetComponent<GrillItems>()!=null)
        {
            if (itemForChanging.GetComponent<GrillItems>().isCooked || itemForChanging.GetComponent<GrillItems>().isBurnt)
            {
                itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().isFree = true;
                if (!itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().isItemBurnt)
                {
                    StopCoroutine(itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().burntCoruitne);
                }
                itemForChanging.GetComponent<GrillItems>().isUsed = true;
                itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().doOffSmoke();
                itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.SetParent(itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().parentOfSmoke.transform);
                itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().smoke.transform.position = itemForChanging.GetComponent<GrillItems>().stoveOccupied.GetComponent<Stove>().fadeImage.transform.position;
                Destroy(itemForChanging);
            }
        }
        else if(itemForChanging.GetComponent<JuiceAndCoffee>()!=null)
        {
            // Drinks and fruit are never destroyed: the drink hides objectToDrag and the fruit
            // goes fully transparent, so both objects stay in the scene with isUsed set.
            itemForChanging.GetComponent<JuiceAndCoffee>().objectToDrag.SetActive(false);
            itemForChanging.GetComponent<JuiceAndCoffee>().isUsed = true;
        }
        else if(itemForChanging.GetComponent<Fruit>()!=null)
        {
            itemForChanging.GetComponent<Fruit>().isUsed = true;
            itemForChanging.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        }
    }

    public void cakeOrCupCakeThrownOnCustomer(GameObject item)
    {
        // Cakes and cupcakes match a customer's single smallBoxItemName, not the itemNames list.
        // The first triggered customer that matches is served, and each customer checked before
        // that resets both cake trigger counters to 1.
        for(int i=0;i<customers.Length;i++)
        {
            if(item.GetComponent<Cake>()!= null && customers[i].isObjectTriggered && customers[i].smallBoxItemName.Equals(item.GetComponent<Cake>().name))
            {
                customers[i].itemRecieved(item.GetComponent<Cake>().name);
                cakeOrCupCakeRecieved(item, i);
                return;
            }
            else if(item.GetComponent<CupCake>()!=null && customers[i].isObjectTriggered && customers[i].smallBoxItemName.Equals(item.GetComponent<CupCake>().name))
            {
                customers[i].itemRecieved(item.GetComponent<CupCake>().name);
                cakeOrCupCakeRecieved(item, i);
                return;
            }
            else
            {
                gameManager.cupCakeTriggerCounter = 1;
                gameManager.cakeTriggerCounter = 1;
            }
        }
    }

    public void cakeOrCupCakeRecieved(GameObject itemForChanging,int customerNumber)
    {
        // The order slot and trigger are cleared as for other items. A cake stays in place but
        // becomes transparent and is flagged isServed; a cupcake is deactivated, which
        // CupCakeManager's activeSelf check counts as used up if it is one of that manager's
        // cupCakes.
        customers[customerNumber].smallBoxItemName = "Garbage";
        customers[customerNumber].isObjectTriggered = false;
        if (itemForChanging.GetComponent<Cake>() != null)
        {
            itemForChanging.GetComponent<Cake>().isUsed = true;
            itemForChanging.GetComponent<Cake>().isServed = true;
            itemForChanging.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0);
        }
        else if(itemForChanging.GetComponent<CupCake>() != null)
        { 
            itemForChanging.GetComponent<CupCake>().isUsed = true;
            itemForChanging.SetActive(false);
        }
    }

    public bool isTimesUpOfLevel()
    {
        // isTimesUpOfLevel and isTimeOutOfLevel both return the same GameManager.isTimeOut flag.
        return gameManager.isTimeOut;
    }

    public void timesUpSendNextCustomer(int customerNumber)
    {
        gameManager.timesUpSendNextCustomer(customerNumber);
    }

    public void sendAllCustomersBackTimesUp()
    {
        // customerCounter is set one past totalCustomersOfLevel before each Customer is told to
        // leave, so the counter is already above the level's total when they go.
        gameManager.customerCounter = gameManager.totalCustomersOfLevel + 1;

        for(int i=0; i< customers.Length;i++)
        {
            customers[i].sendAllCustomersBackTimesUp();
        }
    }

    public bool isTimeOutOfLevel()
    {
        return gameManager.isTimeOut;
    }
}
