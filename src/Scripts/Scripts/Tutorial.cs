/*
 * Runs the tutorial hint hand as one of two endless loops driven by LeanTween callbacks. The tap
 * loop keeps swapping the hand sprite at one spot, and the drag loop slides the hand from one
 * object to another. Each step's onComplete schedules the next, so a loop ends only when
 * offTutorial cancels the tweens on hand and dummy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Set by the first Tutorial to wake; later instances leave it pointing at the first one.
    /// </summary>
    public static Tutorial instance;
    [Header("GameObject")]
    public GameObject hand;
    public GameObject dummy;
    public GameObject toObject, fromObject;
    [Header("UI Stuff")]
    public Sprite[] handsImages;
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    public void MoveHandOnPositionAndClick(GameObject position)
    {
        if(position != null)
        {
            hand.SetActive(true);
            hand.transform.position = position.transform.position;
            startClicking();
        }
    }

    /// <summary>
    /// Tweening dummy toward scale one serves as a 0.3 s timer. Each cycle shows handsImages[0],
    /// then handsImages[1], then recurses, which makes one 0.6 s tap.
    /// </summary>
    void startClicking()
    {
        hand.GetComponent<Image>().sprite = handsImages[0];
        LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() => 
                                                                {
                                                                    hand.GetComponent<Image>().sprite = handsImages[1];
                                                                    LeanTween.scale(dummy, Vector3.one, 0.3f).setOnComplete(() => {
                                                                        startClicking();
                                                                    });
                                                                });
    }

    public void draggingHand(GameObject from ,GameObject to)
    {
        fromObject = from;
        toObject = to;
        hand.transform.position = fromObject.transform.position;
        startMovingHand();
    }

    /// <summary>
    /// The hand is visible only on the 0.5 s move to toObject. It is hidden on the 0.5 s return, so
    /// it is seen travelling one way only.
    /// </summary>
    void startMovingHand()
    {
        hand.SetActive(true);
        hand.GetComponent<Image>().sprite = handsImages[0];
        LeanTween.move(hand, toObject.transform.position, 0.5f).setOnComplete(()=> 
                                                                              {
                                                                                   hand.SetActive(false);
                                                                                   LeanTween.move(hand, fromObject.transform.position, 0.5f).setOnComplete(() =>
                                                                                   {
                                                                                       startMovingHand();
                                                                                   });
                                                                              });
    }

    /// <summary>
    /// Cancelling the tweens on both objects drops their pending onComplete callbacks, which stops
    /// whichever loop is running.
    /// </summary>
    public void offTutorial()
    {
        LeanTween.cancel(hand);
        LeanTween.cancel(dummy);
        hand.SetActive(false);
    }
}
