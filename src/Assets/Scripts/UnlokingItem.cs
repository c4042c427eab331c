/*
 * Runs one lock button over a purchasable kitchen object. A click hands this lock and its price to
 * UnlockingItemManager's dialogue, but only when the item is marked available in PlayerPrefs or
 * isAlreadyAvaliable is set. unlockItem plays a one-time reveal and saves it under the lock's
 * name, while itemHasBeenUnlocked applies only the state changes. Both paths run commonThings,
 * which enables the target and removes the lock.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlokingItem : MonoBehaviour
{
    [Header("Manager")]
    public UnlockingItemManager unlockingItemManager;

    [Header("GameObjects")]
    public GameObject objectToUnlock;
    public GameObject objectNecessaryForRunScript;//On this we should know specific item like fruit,cupcake or cake to set tag movable true
    public GameObject particles;

    [Header("Other Variables")]
    public int itemOfPrice;
    public bool isUnlockAutometically;
    public bool isAlreadyAvaliable;

    private void Start()
    {
        transform.GetComponent<Button>().onClick.AddListener(clickOnLockToUnlockItem);
    }

    public void unlockItem()
    {
        // The key is the lock's GameObject name plus "ItemUnlocked", so locks with the same name
        // share one record; once it is 1 the reveal never plays again.
        if (PlayerPrefs.GetInt(transform.name + "ItemUnlocked", 0) == 0)
        {
            commonThings();

            // The particles are switched off first and back on only after the grow tween ends, by
            // which time they have been moved to objectToUnlock's position.
            particles.SetActive(false);
            SoundManager.instance.itemUnlockSound(GameConstants.Volume);
            PlayerPrefs.SetInt(transform.name + "ItemUnlocked",1);
            particles.transform.position = objectToUnlock.transform.position;
            LeanTween.scale(objectToUnlock, new Vector3(1.2f, 1.2f, 1.2f), 0.3f).setOnComplete(() =>
            {
                LeanTween.scale(objectToUnlock, Vector3.one, 0.3f);
                particles.SetActive(true);
            });
        }
    }

    public void clickOnLockToUnlockItem()
    {
        // A key that is missing reads as 0, so clicks do nothing until the key is set to 1 or
        // isAlreadyAvaliable is true.
        if (PlayerPrefs.GetInt(transform.name + "ItemAvailabletoUnlock", 0) == 1 || isAlreadyAvaliable)
        {
            Tutorial.instance.offTutorial();
            SoundManager.instance.buttonSound(GameConstants.Volume);
            unlockingItemManager.selectedItemName = transform.gameObject;
            unlockingItemManager.popInDialogueOfUnlockItem(itemOfPrice);
        }
    }

    public void itemHasBeenUnlocked()
    {
        commonThings();
    }

    public void commonThings()
    {
        // Only the first case that applies runs: a Stove, then a Toaster tag, then price 20, 40 or
        // 50, then automatic unlock. A stove costing 20 therefore takes the stove branch, and the
        // Toaster case needs at least two children that carry Toaster.
        if(objectToUnlock.GetComponent<Stove>() != null)
        {
            objectToUnlock.GetComponent<Stove>().isFree = true;
            
            objectToUnlock.GetComponent<Image>().color = new Color(1f, 1f, 1f,1f);
        }
        else if(objectToUnlock.tag=="Toaster")
        {
            objectToUnlock.transform.GetChild(0).GetComponent<Toaster>().isFree = true;
            objectToUnlock.transform.GetChild(1).GetComponent<Toaster>().isFree = true;
        }
        else if(itemOfPrice == 20)
        {
            objectToUnlock.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            objectNecessaryForRunScript.GetComponent<Image>().raycastTarget = true;
            unlockingItemManager.startPouring(objectNecessaryForRunScript);
        }
        else if(itemOfPrice == 40)
        {
            for(int i=0;i<objectToUnlock.transform.childCount;i++)
            {
                // Each child is assumed to carry a CupCake, since the result of GetComponent is
                // used without a null check.
                objectToUnlock.transform.GetChild(i).GetComponent<CupCake>().isMovalbe =true;
            }
        }
        else if(itemOfPrice == 50)
        {
            objectNecessaryForRunScript.GetComponent<Cake>().isMovalbe = true;
        }
        else if(isUnlockAutometically)
        {
            if(objectNecessaryForRunScript.GetComponent<Fruit>()!=null)
            {
                objectNecessaryForRunScript.GetComponent<Fruit>().isMovalbe = true;
            }
            else if(objectNecessaryForRunScript.GetComponent<FryItems>()!=null)
            {
                objectNecessaryForRunScript.GetComponent<FryItems>().isMovalbe = true;
            }
            else if(objectNecessaryForRunScript.GetComponent<GrillItems>()!=null)
            {
                objectNecessaryForRunScript.GetComponent<GrillItems>().isMovalbe = true;
            }
        }

         // Every branch ends here, so the target is always tinted opaque white and activated, and
         // the lock button hides itself.
         objectToUnlock.GetComponent<Image>().color = new Color(1f, 1f, 1f);
        objectToUnlock.SetActive(true);
        transform.gameObject.SetActive(false);
    }
     

    // Update is called once per frame
    void Update()
    {}
}
