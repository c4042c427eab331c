/*
 * Cooks egg, omelette, pancake and red beans items placed on a stove. putItemOnPan locks the item
 * to the pan and starts playStartAnimation, which steps it through pour or crack positions and
 * then starts startCooking. startCooking cross-fades the item through its frying frames against
 * fadeImage and then calls itemHasBeenCooked. That makes the item draggable with its finished
 * sprite and starts burnItem, whose handle is kept in burntCoruitne. From level 5 onward, an item
 * left past burntTime is switched to its burnt form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Pan : Stove
{
    [Header("Other Variables")]
    public bool isTriggerWithOtherItem;

    [Header("Transforms")]
    public Transform[] breakEggPositions;
    public Transform[] omelletPosition;
    public Transform[] panCakePositions;
    public Transform[] redBeansPositions;

    [Header("UI Stuff")]
    public Sprite[] breakEggAnimation;
    public Sprite[] fryingEgg;
    public Sprite[] omelletPouring;
    public Sprite[] omelletEgg;
    public Sprite[] panCakePouring;
    public Sprite[] panCake;
    public Sprite[] redBeansPouring;
    public Sprite[] redBeans;
    public Sprite eggBurnt;
    public Sprite omelletBurnt;
    public Sprite panCakeBurnt;
    public Sprite redBeansBurnt;
    public Sprite panImage; // will used for only panCakes

    private void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherItem = true;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherItem = false;
    }
    /// <summary>
    /// Marks the stove busy and points the item's originalPosition and oldParent at the pan, so a
    /// returned drag lands back on the pan, and locks dragging until cooking ends. The component
    /// type picks the animation set; an item of none of the four types gets none.
    /// </summary>
    public void putItemOnPan(GameObject item)
    {
        Tutorial.instance.offTutorial();
        isFree = false;
        isTriggerWithOtherItem = false;
        item.GetComponent<BakeryItems>().stoveOccupied = transform.gameObject;
        item.GetComponent<BakeryItems>().originalPosition = fadeImage.gameObject;
        item.GetComponent<BakeryItems>().isMovalbe = false;
        item.GetComponent<BakeryItems>().oldParent = transform.gameObject;
        if (item.GetComponent<Egg>() != null)
        {
            SoundManager.instance.crakcEggSound(GameConstants.Volume);
            StartCoroutine(playStartAnimation(item, breakEggPositions, breakEggAnimation));
        }
        else if (item.GetComponent<Omllet>() != null)
        {
            StartCoroutine(playStartAnimation(item, omelletPosition, omelletPouring));
        }
        else if (item.GetComponent<PanCake>() != null)
        {
            StartCoroutine(playStartAnimation(item, panCakePositions, panCakePouring));
        }
        else if (item.GetComponent<RedBeans>() != null)
        {
            StartCoroutine(playStartAnimation(item, redBeansPositions, redBeansPouring));
        }
        item.transform.position = fadeImage.transform.position;
    }
    /// <summary>
    /// Called by startCooking once its last frame is shown. The last frame of the type's cooked
    /// array becomes both drag sprites, so the item keeps looking cooked while dragged. Each type's
    /// tutorial hint shows only on its level and only once, guarded by its PlayerPrefs flag.
    /// </summary>
    public void itemHasBeenCooked(GameObject item)
    {
        SoundManager.instance.cookSound(GameConstants.Volume);
        item.GetComponent<BakeryItems>().isCooked = true;
        item.GetComponent<BakeryItems>().isMovalbe = true;
        transform.GetComponent<Animation>().Play();
        if (item.GetComponent<Egg>() != null)
        {
            item.GetComponent<Egg>().name = "FE";
            item.GetComponent<BakeryItems>().dragImage = fryingEgg[fryingEgg.Length - 1];
            item.GetComponent<BakeryItems>().dragEndImage = fryingEgg[fryingEgg.Length - 1];
            // Only the latest burn timer handle is kept in the inherited burntCoruitne.
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, eggBurnt));
        }
        else if (item.GetComponent<Omllet>() != null)
        {
            item.GetComponent<Omllet>().name = "OM";
            if (PlayerPrefs.GetInt(GameConstants.level1Turial + 3, 0) == 0 && stoveManager.gameManager.levelNumber==1)
            {
                PlayerPrefs.SetInt(GameConstants.level1Turial + 3, 1);
                Tutorial.instance.draggingHand(transform.gameObject, stoveManager.gameManager.tutrialObjects[7]);
            }
            item.GetComponent<BakeryItems>().dragImage = omelletEgg[omelletEgg.Length - 1];
            item.GetComponent<BakeryItems>().dragEndImage = omelletEgg[omelletEgg.Length - 1];
            // The omelette also stores the cooked frame as omelletReady, so
            // Omllet.placeOnOriginalPosition shows it after a return.
            item.GetComponent<Omllet>().omelletReady = omelletEgg[omelletEgg.Length - 1];
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, omelletBurnt));
        }
        else if (item.GetComponent<PanCake>() != null)
        {
            if (PlayerPrefs.GetInt(GameConstants.level3Turial + 2, 0) == 0 && stoveManager.gameManager.levelNumber==3)
            {
                PlayerPrefs.SetInt(GameConstants.level3Turial + 2, 1);
                Tutorial.instance.draggingHand(transform.gameObject, stoveManager.gameManager.tutrialObjects[7]);
            }
                item.GetComponent<PanCake>().name = "PC";
            item.GetComponent<BakeryItems>().dragImage = panCake[panCake.Length - 1];
            item.GetComponent<BakeryItems>().dragEndImage = panCake[panCake.Length - 1];
            // Pancakes also get the plain pan sprite as their parent drag images.
            item.GetComponent<PanCake>().parentDragImage = panImage;
            item.GetComponent<PanCake>().parentDragEndImage = panImage;
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, panCakeBurnt));
        }
        else if (item.GetComponent<RedBeans>() != null)
        {
            if (PlayerPrefs.GetInt(GameConstants.level4Turial + 2, 0) == 0 && stoveManager.gameManager.levelNumber == 4)
            {
                PlayerPrefs.SetInt(GameConstants.level4Turial + 2, 1);
                Tutorial.instance.draggingHand(transform.gameObject, stoveManager.gameManager.tutrialObjects[7]);
            }
            item.GetComponent<RedBeans>().name = "RB";
            item.GetComponent<BakeryItems>().dragImage = redBeans[redBeans.Length - 1];
            item.GetComponent<BakeryItems>().dragEndImage = redBeans[redBeans.Length - 1];
            burntCoruitne = StartCoroutine(burnItem(GameConstants.burntTime, item, redBeansBurnt));
        }
    }
    /// <summary>
    /// Moves the item to each position in turn over animationsTime and swaps in the matching sprite
    /// on arrival. Eggs go straight to frying. The other three wait one more animationsTime, show
    /// frame 0 of their cooked array and start the frying sound first.
    /// </summary>
    IEnumerator playStartAnimation(GameObject item, Transform[] position, Sprite[] animationImages)
    {
        for (int i = 0; i < position.Length; i++)
        {
            LeanTween.move(item, position[i], GameConstants.animationsTime);
            yield return new WaitForSeconds(GameConstants.animationsTime);
            item.GetComponent<Image>().sprite = animationImages[i];
            item.GetComponent<Image>().SetNativeSize();
        }
        if (item.GetComponent<Egg>() != null)
        {
            item.transform.position = fadeImage.transform.position;
            StartCoroutine(startCooking(GameConstants.cookingTimeOfSmallImages, item, fryingEgg));
        }
        else if (item.GetComponent<Omllet>() != null)
        {
            yield return new WaitForSeconds(GameConstants.animationsTime);
            item.GetComponent<Image>().sprite = omelletEgg[0];
            item.GetComponent<Image>().SetNativeSize();
            SoundManager.instance.fryingSound(GameConstants.Volume);
            item.transform.position = fadeImage.transform.position;
            StartCoroutine(startCooking(GameConstants.cookingTimeOfSmallImages, item, omelletEgg));
        }
        else if (item.GetComponent<PanCake>() != null)
        {
            yield return new WaitForSeconds(GameConstants.animationsTime);
            item.GetComponent<Image>().sprite = panCake[0];
            item.GetComponent<Image>().SetNativeSize();
            SoundManager.instance.fryingSound(GameConstants.Volume);
            item.transform.position = fadeImage.transform.position;
            StartCoroutine(startCooking(GameConstants.cookingTimeOfSmallImages, item, panCake));
        }
        else if (item.GetComponent<RedBeans>() != null)
        {
            yield return new WaitForSeconds(GameConstants.animationsTime);
            item.GetComponent<Image>().sprite = redBeans[0];
            item.GetComponent<Image>().SetNativeSize();
            SoundManager.instance.fryingSound(GameConstants.Volume);
            item.transform.position = fadeImage.transform.position;
            StartCoroutine(startCooking(GameConstants.cookingTimeOfSmallImages, item, redBeans));
        }
        // StartCoroutine runs startCooking up to its first yield before returning, so these lines
        // follow its setup. The item then joins the pan, and the smoke, tinted white at
        // smokeAlpha, is parented to the item so it follows it.
        item.transform.SetParent(transform);
        item.transform.localScale = Vector3.one;
        item.GetComponent<Image>().SetNativeSize();
        smoke.gameObject.SetActive(true);
        ParticleSystem.MainModule mm = smoke.main;
        mm.startColor = new ParticleSystem.MinMaxGradient(new Color(1, 1, 1, GameConstants.smokeAlpha));
        smoke.transform.SetParent(item.transform);
        smoke.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Time-driven cross-fade: for each frame, the item's alpha falls from 1 to 0 over time/2
    /// seconds while fadeImage, showing that frame, rises. A run of n frames therefore takes about
    /// n times time/2; for example, time 2 with 4 frames is roughly 4 seconds. The boiling sound is
    /// restarted whenever the shared sound source goes quiet.
    /// </summary>
    IEnumerator startCooking(float time, GameObject item, Sprite[] fryItem)
    {
        float halfTime = time / 2;
        float constantTime = halfTime;
        fadeImage.sprite = fryItem[0];
        fadeImage.SetNativeSize();
        float increaseFading = 0;
        float decreaseFading = 0;
        for (int j = 0; j < fryItem.Length; j++)
        {
            do
            {
                if (!SoundManager.instance.soundSource.isPlaying)
                    SoundManager.instance.boilingPanSound(0.8f);
                decreaseFading = halfTime / constantTime;
                increaseFading = 1 - decreaseFading;
                item.GetComponent<Image>().color = new Color(1, 1, 1, decreaseFading);
                fadeImage.color = new Color(1, 1, 1, increaseFading);
                yield return null;
                halfTime -= Time.deltaTime;
            }
            while (halfTime > 0);
            // Unlike Omllet's version, each pass ends with the item fully opaque and the overlay
            // fully hidden before the next frame is loaded.
            halfTime = time / 2;
            item.GetComponent<Image>().sprite = fryItem[j];
            item.GetComponent<Image>().SetNativeSize();
            item.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            fadeImage.color = new Color(1, 1, 1, 0);

            if (j < fryItem.Length - 1)
            {
                fadeImage.sprite = fryItem[j + 1];
                fadeImage.SetNativeSize();
            }
        }
        // Stops the shared sound source before the cooked handling runs.
        SoundManager.instance.soundSource.Stop();
        itemHasBeenCooked(item);

    }
    /// <summary>
    /// isItemBurnt is cleared at the start. After wait seconds, and only on levels above 4, it
    /// turns true, the smoke darkens, and a still-existing item takes its burnt sprite, loses
    /// isCooked and gains isBurnt. On levels 1 to 4 nothing changes.
    /// </summary>
    IEnumerator burnItem(float wait, GameObject item, Sprite burntForm)
    {
        isItemBurnt = false;
        yield return new WaitForSeconds(wait);
        if (stoveManager.gameManager.levelNumber > 4)
        {
            SoundManager.instance.burntSound(GameConstants.Volume);
            isItemBurnt = true;
            ParticleSystem.MainModule mm = smoke.main;
            mm.startColor = new ParticleSystem.MinMaxGradient(new Color(0.1f, 0.1f, 0.1f, GameConstants.smokeAlpha));
            // A destroyed item compares equal to null through Unity's overloaded operator, so in
            // that case only the stove state and smoke change.
            if (item != null)
            {
                item.GetComponent<Image>().sprite = burntForm;
                item.GetComponent<BakeryItems>().isCooked = false;
                item.GetComponent<BakeryItems>().isBurnt = true;
                if (item.GetComponent<Egg>() != null)
                {
                    // The name is cleared and both drag sprites point at the burnt image, so the
                    // item keeps that look when dragged.
                    item.GetComponent<Egg>().name = string.Empty;
                    item.GetComponent<BakeryItems>().dragImage = eggBurnt;
                    item.GetComponent<BakeryItems>().dragEndImage = eggBurnt;
                }
                else if (item.GetComponent<Omllet>() != null)
                {
                    item.GetComponent<Omllet>().name = string.Empty;
                    item.GetComponent<BakeryItems>().dragImage = omelletBurnt;
                    item.GetComponent<BakeryItems>().dragEndImage = omelletBurnt;
                    item.GetComponent<Omllet>().omelletReady = omelletBurnt;
                }
                else if (item.GetComponent<PanCake>() != null)
                {
                    item.GetComponent<PanCake>().name = string.Empty;
                    item.GetComponent<BakeryItems>().dragImage = panCakeBurnt;
                    item.GetComponent<BakeryItems>().dragEndImage = panCakeBurnt;
                }
                else if (item.GetComponent<RedBeans>() != null)
                {
                    item.GetComponent<RedBeans>().name = string.Empty;
                    item.GetComponent<BakeryItems>().dragImage = redBeansBurnt;
                    item.GetComponent<BakeryItems>().dragEndImage = redBeansBurnt;
                }
            }
        }
    }

    /// <summary>
    /// Hides the smoke that playStartAnimation turned on.
    /// </summary>
    public override void doOffSmoke()
    {
        smoke.gameObject.SetActive(false);
    }


}
