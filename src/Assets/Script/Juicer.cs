/*
 * A juicer that fills its cup over time. startFillingDrinks locks the cup and starts startFilling.
 * After half a second, startFilling raises the fill in 0.1 s steps while flipping random pouring
 * frames, then unlocks the cup. placeItemOnOriginalPosition tweens the cup home and starts a new
 * fill if the cup was deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Juicer : JuiceAndCoffee
{

    //------UI Stuff----------
    [Header("UI Stuff")]
    public Sprite[] animationSprites;
    public Image animationImage;

    //------Start Filling Drinks
    public override void startFillingDrinks()
    {
        isMoveAble = false;
        fillingOfDrink.fillAmount = 0;
        pouring.enabled = true;
        objectToDrag.SetActive(true);
        StartCoroutine(startFilling(GameConstants.timeOffillingDrinks));
        
    }

    //--------------Start Filling--

    IEnumerator startFilling(float time)
    {
        yield return new WaitForSeconds(0.5f);
        float timeOfFilling = time;
        float ratioToIncrease = 0;
        SoundManager.instance.coffeePouringSound(GameConstants.Volume);
        int randomNumber = 0;
        while (true)
        {
            // The fill is written before time drops. With 2 s in total, the ticks show 0, 0.05,
            // 0.1 and so on, until time reaches 0.
            ratioToIncrease = time / timeOfFilling;
            float differenceFromOne = 1 - ratioToIncrease;
            fillingOfDrink.fillAmount = differenceFromOne;
            // One random index picks from both arrays, so animationSprites needs at least as many
            // entries as pouringImages.
            randomNumber = Random.Range(0, pouringImages.Length);
            pouring.sprite = pouringImages[randomNumber];
            animationImage.sprite = animationSprites[randomNumber];
            time -= 0.1f;
            yield return new WaitForSeconds(0.1f);
            
            if (time <= 0)
            {
                break;
            }
        }
        isMoveAble = true;
        // Once filled, the cup image stops receiving raycasts, and the machine shows its last
        // animation frame.
        objectToDrag.GetComponent<Image>().raycastTarget = false;
        pouring.enabled = false;
        animationImage.sprite = animationSprites[animationSprites.Length - 1];
    }

    public override void placeItemOnOriginalPosition()
    {
        LeanTween.move(objectToDrag, basePosition.transform.position, GameConstants.AnimationTimeOfObjectSlow).setOnComplete(() =>
        {
            objectToDrag.transform.SetParent(oldParent.transform);
            objectToDrag.transform.localScale = Vector3.one;
            if (!isUsed)
            {
                SoundManager.instance.wrongMoveSound(GameConstants.Volume);
            }
            isUsed = false;
            // If the cup object was deactivated while it was away, returning it starts a new fill.
            if (!objectToDrag.activeSelf)
            {
                startFillingDrinks();
            }
        });
    }
}
