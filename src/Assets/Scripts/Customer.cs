/*
 * Drives one customer seat from arrival to departure. sendCustomer walks the character in, and a
 * chain of coroutines and tween callbacks then opens the big order box, shows thinking dots, lists
 * the ordered items and counts down patience. itemRecieved ticks off delivered items, and once
 * nothing is left, or patience runs out, disAppearCustomer closes the box and sendCustomerBack
 * pays coins and walks the customer off. isTimesUp, expressionState and isEatenSomeFood are shared
 * across these steps and decide the sounds, the reward and whether this seat asks the manager for
 * the next customer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Customer : MonoBehaviour
{
    [Header("Managers")]
    public CustomerManager customerManager;

    [Header ("GameObjects")]
    public GameObject[] customersPositions;
    public GameObject coins;
    public GameObject bigOrderBox;
    public GameObject smallOrderBox;
    public GameObject emoji;
    public GameObject[] emojiPositions;
    /// <summary>
    /// Order data for the current customer, stored by sendCustomer; its "CustomerTime" and "Items"
    /// entries are read later.
    /// </summary>
    JsonData customerData;

    [Header ("UI Stuff")]
    public Image character;
    /// <summary>
    /// Expression sprites of the current character, indexed by expressionState (0, 1, 2); the array
    /// is chosen from the five per-character arrays by updateCustomerExpression.
    /// </summary>
    public Sprite[] expresrrions;
    public Image patiencBar;
    public Text[] thinking;

    public Sprite[] expressionOfcharacter1;
    public Sprite[] expressionOfcharacter2;
    public Sprite[] expressionOfcharacter3;
    public Sprite[] expressionOfcharacter4;
    public Sprite[] expressionOfcharacter5;

    [Header ("Variables")]
    public int customerNumber;
    public float timeToEnter;
    public float timeToLeave;
    public int expressionState;
    public float customerTime;
    public int customerAppearanceNumber;
    public bool isTimesUp;
    /// <summary>
    /// Set by any 2D collider entering and cleared by any exiting, so with two overlapping
    /// colliders the first exit already clears it.
    /// </summary>
    public bool isObjectTriggered;
    /// <summary>
    /// Becomes true once any ordered item is delivered; it enables the coin reward and stops this
    /// seat from scheduling the next customer itself.
    /// </summary>
    public bool isEatenSomeFood;
    public List<string> itemNames = new List<string>();
    public string smallBoxItemName;
    /// <summary>
    /// Limits the small-box extra item to one appearance per patience countdown.
    /// </summary>
    public bool isSmallBoxItemShown;

    [Header("Coroutines")]
    public Coroutine waitCoroutineOfCustomer;

    // Start is called before the first frame update
    void Start()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        isObjectTriggered = true;
    }
    void OnTriggerExit2D(Collider2D other)
    {
        isObjectTriggered = false;
    }

    /// <summary>
    /// Numbers 0 to 4 select a sprite set; any other number leaves expresrrions holding the
    /// previous customer's set.
    /// </summary>
    void updateCustomerExpression(int bodyNumber)
    {
        if (bodyNumber == 0)
        {
            expresrrions = expressionOfcharacter1;
        }
        else if (bodyNumber == 1)
        {
            expresrrions = expressionOfcharacter2;
        }
        else if (bodyNumber == 2)
        {
            expresrrions = expressionOfcharacter3;
        }
        else if (bodyNumber == 3)
        {
            expresrrions = expressionOfcharacter4;
        }
        else if (bodyNumber == 4)
        {
            expresrrions = expressionOfcharacter5;
        }
    }
    public void sendCustomer(JsonData data, int customerBodyNumber)
    {
        // Must run before expresrrions[0] is read below, or the previous customer's sprites would
        // be shown.
        updateCustomerExpression(customerBodyNumber);
        
        // Marks that no patience countdown is running yet; runCustomerTime clears it when counting
        // starts.
        isTimesUp = true;
        expressionState = 0;
        customerData = data;
        isEatenSomeFood = false;
        customerAppearanceNumber = customerBodyNumber;
        character.gameObject.SetActive(true);
        emoji.transform.position = emojiPositions[0].transform.position;
        character.sprite = expresrrions[0];
        SoundManager.instance.customerInSound(GameConstants.Volume);
        patiencBar.transform.GetChild(0).GetComponent<Image>().fillAmount = 1;

        character.GetComponent<Image>().sprite = expresrrions[expressionState];
        // The JSON value is cast to int, so the patience length is a whole number of seconds.
        customerTime = (int)customerData["CustomerTime"];
        // The order box only opens after the walk-in tween finishes, which starts the open,
        // thinking, order and countdown chain.
        LeanTween.move(character.gameObject, customersPositions[1].transform.position, timeToEnter).setOnComplete(() =>
        {
            bigOrderBox.SetActive(true);
            StartCoroutine(runOrderBoxOpenAnimation(GameConstants.orderBoxAnimationTime));
        });
    }

    /// <summary>
    /// Called at the end of startThinking. Item i of the order goes to child i of bigOrderBox, so
    /// the box needs at least as many children as the order has items.
    /// </summary>
    public void showOrderItems()
    {
        SoundManager.instance.sparcklesSound(0.5f);
        // Appends to itemNames, which is only emptied in disAppearCustomer, so a customer must
        // leave before the next order is shown.
        for (int i = 0; i < customerData["Items"].Count; i++)
        {
            itemNames.Add((string)customerData["Items"][i]);
        }
        for (int i = 0; i < itemNames.Count; i++)
        {
            bigOrderBox.transform.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>(itemNames[i]);
            bigOrderBox.transform.GetChild(i).gameObject.SetActive(true);
            // The OrderItem name set here is what itemRecieved compares dropped item names
            // against.
            bigOrderBox.transform.GetChild(i).GetComponent<OrderItem>().name = itemNames[i];
        }
        // The handle is kept so disAppearCustomer can stop the countdown when the customer leaves
        // early.
        waitCoroutineOfCustomer = StartCoroutine(runCustomerTime(customerTime));
        
    }
    /// <summary>
    /// Ends the visit: it stops the countdown if still running, clears both order boxes, then
    /// pulses the big box and runs the close animation, which calls sendCustomerBack.
    /// </summary>
    public void disAppearCustomer()
    {
        // isTimesUp is false only while runCustomerTime is counting, so only then is there a
        // coroutine to stop.
        if (!isTimesUp)
        {
            StopCoroutine(waitCoroutineOfCustomer);
            isTimesUp = false;
        }
        patiencBar.gameObject.SetActive(false);
        smallBoxItemName = "Garbadge";
        smallOrderBox.SetActive(false);
        smallOrderBox.transform.GetChild(0).gameObject.SetActive(false);
        itemNames.Clear();
        for (int i = 0; i < bigOrderBox.transform.childCount; i++)
        {
            bigOrderBox.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Stops the emoji's patience tween that was started in runCustomerTime.
        LeanTween.cancel(emoji);
        LeanTween.scale(bigOrderBox, new Vector3(1.2f, 1.2f, 1.2f), 0.05f).setOnComplete(() =>
    {
        LeanTween.scale(bigOrderBox, Vector3.one, 0.05f).setOnComplete(() =>
        {
            StartCoroutine(runOrderBoxCloseAnimation(GameConstants.orderBoxAnimationTime));
        });
    });
        
    }
    /// <summary>
    /// Hides only the first still-visible big-box item with this name, so two identical ordered
    /// items need two drops. The small box is checked separately, so a single drop can clear a
    /// matching entry in both boxes.
    /// </summary>
    public void itemRecieved(string itemName)
    {
        Tutorial.instance.offTutorial();
        SoundManager.instance.itemDropSound(GameConstants.Volume);
        for (int i = 0; i < bigOrderBox.transform.childCount; i++)
        {
            if (bigOrderBox.transform.GetChild(i).gameObject.activeSelf && bigOrderBox.transform.GetChild(i).GetComponent<OrderItem>().name.Equals(itemName))
            {
                bigOrderBox.transform.GetChild(i).gameObject.SetActive(false);
                isEatenSomeFood = true;
                break;
            }
        }
        if (smallOrderBox.transform.GetChild(0).GetComponent<OrderItem>().name.Equals(itemName))
        {
            isSmallBoxItemShown = false;
            smallOrderBox.SetActive(false);
            smallOrderBox.transform.GetChild(0).gameObject.SetActive(false);
            isEatenSomeFood = true;
        }
        checkIfAllItemRecieved();

        // Appearance number 0 plays the female sound set and any other number plays the male one;
        // the same split is used for angry and waiting sounds.
        if (customerAppearanceNumber != 0)
        {
            Debug.Log(customerAppearanceNumber + " male");
            SoundManager.instance.maleHappySound(0.5f);
        }
        else
        {
            Debug.Log(customerAppearanceNumber + " female");
            SoundManager.instance.femaleHappySound(0.5f);
        }
    }
    /// <summary>
    /// Returns as soon as any big-box child or the small-box item is still visible; otherwise the
    /// customer leaves after one second.
    /// </summary>
    public void checkIfAllItemRecieved()
    {
        for (int i = 0; i < bigOrderBox.transform.childCount; i++)
        {
            if (bigOrderBox.transform.GetChild(i).gameObject.activeSelf || smallOrderBox.transform.GetChild(0).gameObject.activeSelf)
            {
                return;
            }
        }
        StartCoroutine(customerHasEatenAll(1));
    }
    /// <summary>
    /// Reached from runOrderBoxCloseAnimation. isTimesUp is true here when patience ran out, which
    /// gets the angry sound and the final expression.
    /// </summary>
    public void sendCustomerBack()
    {
        if (isTimesUp)
        {
            if (customerAppearanceNumber != 0)
            {
                SoundManager.instance.maleAngrySound(0.5f);
            }
            else
            {
                SoundManager.instance.femaleAngrySound(0.5f);
            }
            character.GetComponent<Image>().sprite = expresrrions[expressionState];
            
        }
        if (isEatenSomeFood && !customerManager.isTimeOutOfLevel())
        {
            // The reward falls as patience drops: expressionState 0 gives 15 coins, 1 gives 15/2 =
            // 7.5 truncated to 7, and 2 gives 5.
            int coinsToGive = (int)(15 / (expressionState + 1f));
            coins.GetComponent<CoinsAnimation>().customerReward = coinsToGive;
            if (isTimesUp)
            {
                coins.GetComponent<CoinsAnimation>().isTimeOutCustomer = true;
            }
            else
            {
                coins.GetComponent<CoinsAnimation>().isTimeOutCustomer = false;
            }
            coins.GetComponent<CoinsAnimation>().giveCoins();
        }
        SoundManager.instance.customerOutSound(GameConstants.Volume);

        // The customer walks to the exit point, is hidden, then is snapped back to the entry point
        // so the next sendCustomer starts from there.
        LeanTween.move(character.gameObject, customersPositions[2].transform.position, timeToLeave).setOnComplete(() =>
        {
            character.gameObject.SetActive(false);
            LeanTween.move(character.gameObject, customersPositions[0].transform.position, 0.1f).setOnComplete(() =>
            {
                // Only a customer who received nothing schedules the next arrival from this class.
                if (!isEatenSomeFood)
                {
                    StartCoroutine(waitForSomeTimeForEnterOtherCustomer());
                }
            });
        });
    }
    /// <summary>
    /// Makes a visible customer leave at once (zero-second wait) through the normal disappear path.
    /// </summary>
    public void sendAllCustomersBackTimesUp()
    {
        if (character.gameObject.activeSelf)
        {
            StartCoroutine(customerHasEatenAll(0));
        }
    }
    IEnumerator customerHasEatenAll(int time)
    {
        yield return new WaitForSeconds(time);
        disAppearCustomer();
    }

    /// <summary>
    /// Fills the big order box in 0.1 s steps: fill = 1 - remaining/total, so with 0.5 s the fill
    /// goes 0.2, 0.4, … up to 1. It then pulses the box and starts the thinking dots.
    /// </summary>
    IEnumerator runOrderBoxOpenAnimation(float animTime)
    {
        float time = animTime;
        float boxAnimRatio = 0;
        while (true)
        {
            animTime -= 0.1f;
            boxAnimRatio = animTime / time;
            float increaseRatio = 1 - boxAnimRatio;
            bigOrderBox.GetComponent<Image>().fillAmount = increaseRatio;
            if (animTime <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        LeanTween.scale(bigOrderBox, new Vector3(1.2f, 1.2f, 1.2f), 0.05f).setOnComplete(() =>
        {
            LeanTween.scale(bigOrderBox, Vector3.one, 0.05f).setOnComplete(() =>
            {
                StartCoroutine(startThinking(GameConstants.thinkingTimeOfCustomer));
            });
        });
    }

    /// <summary>
    /// Each pass animates a dot across both bubbles in ten 0.1 s waits, about one second, and
    /// subtracts 1 from time, so time counts roughly in seconds; for example, 3 gives three passes
    /// before the order is shown.
    /// </summary>
    IEnumerator startThinking(float time)
    {
        thinking[0].gameObject.SetActive(true);
        thinking[1].gameObject.SetActive(true);
        thinking[0].text = string.Empty;
        thinking[1].text  = string.Empty;
        while (true)
        {
            SoundManager.instance.customerThinkingSound(0.2f);
            thinking[0].text = ".";
            yield return new WaitForSeconds(0.1f);
            thinking[0].text = " .";
            yield return new WaitForSeconds(0.1f);
            thinking[0].text = "  .";
            yield return new WaitForSeconds(0.1f);
            thinking[0].text = "   .";
            yield return new WaitForSeconds(0.1f);
            thinking[0].text = string.Empty;
            yield return new WaitForSeconds(0.1f);

            thinking[1].text = ".";
            yield return new WaitForSeconds(0.1f);
            thinking[1].text = " .";
            yield return new WaitForSeconds(0.1f);
            thinking[1].text = "  .";
            yield return new WaitForSeconds(0.1f);
            thinking[1].text = "   .";
            yield return new WaitForSeconds(0.1f);
            thinking[1].text = string.Empty;
            yield return new WaitForSeconds(0.1f);
            time -= 1f;
            if (time <= 0)
            {
                break;
            }
        }
        showOrderItems();
        thinking[0].gameObject.SetActive(false);
        thinking[1].gameObject.SetActive(false);
    }
    /// <summary>
    /// Counts down once per second. The bar fill is remaining/total, and the emoji tween runs over
    /// the full time. With 20 s, halfTime is 10 and thirdHalfTime is 5: the expression becomes 1
    /// while remaining is between 5 and 10, exclusive, and becomes 2 below 5.
    /// </summary>
    IEnumerator runCustomerTime(float cTime)
    {
        float time = cTime;
        float halfTime = cTime/2;
        float thirdHalfTime = halfTime/2;
        float patienceBarRatio = 0;
        // Clearing this marks a countdown as running, which disAppearCustomer relies on to stop
        // it.
        isTimesUp = false;
        int voiceCounter = 0;
        patiencBar.gameObject.SetActive(true);
        LeanTween.moveY(emoji.gameObject, emojiPositions[1].transform.position.y, cTime);
        string[] nameOfSmallBoxItems = { "CP", "CC" };
        isSmallBoxItemShown = false;
        while (true)
        {
            cTime -= 1;
            voiceCounter += 1;
            patienceBarRatio = cTime / time;
            patiencBar.transform.GetChild(0).GetComponent<Image>().fillAmount = patienceBarRatio;
            // Every 15 ticks a waiting sound plays if nothing else is playing, and from level 10
            // on there is a 50% chance to add one small-box item.
            if(voiceCounter == 15)
            {
                if (!SoundManager.instance.soundSource.isPlaying)
                {
                    if (customerAppearanceNumber != 0)
                    {
                        SoundManager.instance.maleWaitingSound(0.5f);
                    }
                    else
                    {
                        SoundManager.instance.femaleWaitingSound(0.5f);
                    }
                }
                if (customerManager.gameManager.levelNumber > 9)
                {
                    // Random.Range with int arguments excludes the upper bound, so this yields 0
                    // or 1.
                    int randomNumber = UnityEngine.Random.Range(0, 2);
                    if (randomNumber == 1 && !isSmallBoxItemShown)
                    {
                        isSmallBoxItemShown = true;
                        smallOrderBox.SetActive(true);
                        smallBoxItemName = nameOfSmallBoxItems[UnityEngine.Random.Range(0, nameOfSmallBoxItems.Length)];
                        LeanTween.scale(smallOrderBox, new Vector3(1.2f, 1.2f, 1.2f), 0.05f).setOnComplete(() =>
                        {
                            LeanTween.scale(smallOrderBox, Vector3.one, 0.05f).setOnComplete(()=>
                            {
                                smallOrderBox.transform.GetChild(0).gameObject.SetActive(true);
                                smallOrderBox.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(smallBoxItemName);
                            });
                        });
                        
                        // Set right away, before the pop-in tween ends, so itemRecieved can match
                        // the item as soon as it is shown.
                        smallOrderBox.transform.GetChild(0).GetComponent<OrderItem>().name = smallBoxItemName;
                    }
                }

                voiceCounter = 0;
            }

            // At exactly halfTime or thirdHalfTime neither branch runs and the previous expression
            // stays.
            if (cTime < halfTime && cTime > thirdHalfTime)
            {
                expressionState = 1;
                character.GetComponent<Image>().sprite = expresrrions[expressionState];
            }
            else if (cTime < thirdHalfTime)
            {
                expressionState = 2;
                character.GetComponent<Image>().sprite = expresrrions[expressionState];
            }
            if (cTime <= 0)
            {
                // Leaving isTimesUp true tells sendCustomerBack and the next-customer wait that
                // patience ran out.
                isTimesUp = true;
                break;
            }
            yield return new WaitForSeconds(1);
        }
        disAppearCustomer();

    }
    /// <summary>
    /// Mirrors the open animation with fill = remaining/total, then hides the box and sends the
    /// customer away.
    /// </summary>
    IEnumerator runOrderBoxCloseAnimation(float animTime)
    {
        float time = animTime;
        float boxAnimRatio = 0;
        while (true)
        {
            animTime -= 0.1f;
            boxAnimRatio = animTime / time;
            bigOrderBox.GetComponent<Image>().fillAmount = boxAnimRatio;
            if (animTime <= 0)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        bigOrderBox.SetActive(false);
        sendCustomerBack();
    }

    IEnumerator waitForSomeTimeForEnterOtherCustomer()
    {
        // Int Range excludes the maximum, so the wait is 2, 3 or 4 seconds.
        int randomTime = UnityEngine.Random.Range(2, 5);
        yield return new WaitForSeconds(randomTime);
        // A new customer is requested only when patience ran out and the level's time is not over.
        if (isTimesUp && !customerManager.isTimesUpOfLevel())
        {
            customerManager.timesUpSendNextCustomer(customerNumber);
        }
    }
}
