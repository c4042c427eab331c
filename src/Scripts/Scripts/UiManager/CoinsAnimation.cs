/*
 * Handles the coin drop left by a customer. giveCoins shows and animates it, and a click collects
 * it. After the waitTime tween the manager is told the customer is done and the reward is added.
 * From level 20 on, a drop still uncollected after a few seconds is passed to the manager's
 * ActivePirates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class CoinsAnimation : MonoBehaviour, IPointerClickHandler
{
    [Header("Managers")]
    public CoinsAnimationManager coinsAnimationManager;
    [Header("GameObjects")]
    public GameObject coins;
    [Header("Animations")]
    public Animation coinAnimation,coinsAnimation;
    [Header("Other Variables")]
    public int customerReward;
    public int customerNumber;
    public float waitTime;
    public bool isTimeOutCustomer;
    public bool isClicked;
    [Header("Particles")]
    public ParticleSystem coinsParticles;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void giveCoins()
    {
        SoundManager.instance.coinsThroughSound(GameConstants.Volume);
        coins.SetActive(true);
        gameObject.SetActive(true);
        coinAnimation.Play();
        // Reset so that each new drop can be collected by one click.
        isClicked = false;
        // The first drop ever shown points the tutorial hand at it; the pref is set at once, so
        // later drops skip this.
        if (PlayerPrefs.GetInt(GameConstants.level1Turial + 4, 0) == 0)
        {
            PlayerPrefs.SetInt(GameConstants.level1Turial + 4, 1);
            Tutorial.instance.MoveHandOnPositionAndClick(gameObject);
        }
        StartCoroutine(coinsThroughSendPirates());
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isClicked)
        {
            Tutorial.instance.offTutorial();
            isClicked = true;
            animateCoins();
        }
    }

    public void animateCoins()
    {
        coins.SetActive(false);
        coinsParticles.gameObject.SetActive(true);
        coinsAnimationManager.updateUI();
        SoundManager.instance.coinsAddSound(GameConstants.Volume);
        // The scale tween on this object serves as a waitTime delay. After it, the object and the
        // particles hide, the coins object is re-enabled to play coinsAnimation, and
        // customerReward is added.
        LeanTween.scale(gameObject, Vector3.one, waitTime).setOnComplete(()=> 
                                                                        {
                                                                            coinsAnimationManager.customerServedSendNextIfAvailable(customerNumber);
                                                                            gameObject.SetActive(false);
                                                                            coinsParticles.gameObject.SetActive(false);
                                                                            coins.gameObject.SetActive(true);
                                                                            coinsAnimation.Play();
                                                                            coinsAnimationManager.addCoins(customerReward);
                                                                        });
    }

    IEnumerator coinsThroughSendPirates()
    {
        if(coinsAnimationManager.gameManager.levelNumber >= 20)
        {
            // Random.Range with ints excludes the upper bound, so the wait is 5 to 9 whole
            // seconds.
            int randomWait = Random.Range(5, 10);
            yield return new WaitForSeconds(randomWait);
            // Collected coins were deactivated in animateCoins, so only an untouched drop is
            // passed on. Deactivating this object also stops the coroutine.
            if(coins.activeSelf)
            {
                coinsAnimationManager.ActivePirates(coins, customerNumber);
            }
        }
    }
}
