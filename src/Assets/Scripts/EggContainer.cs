/*
 * Holds boiled eggs in fixed places, tracking free places in isPoistionFree, which runs parallel
 * to positionsInContainer. eggBoiledPlaceInContainer finds a place, and placeEggInContainer fills
 * it and turns the egg into a draggable boiled egg.
 */
using UnityEngine;
using UnityEngine.UI;

public class EggContainer : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;

    [Header("Tranforms")]
    public Transform[] positionsInContainer;

    [Header("Other Varibales")]
    public bool[] isPoistionFree;
    /// <summary>
    /// Returns the first free index, or 10 when every place is taken.
    /// </summary>
    public int eggBoiledPlaceInContainer()
    {
        for (int i = 0; i < positionsInContainer.Length; i++)
        {
            if (isPoistionFree[i])
            {
                return i;
            }
        }
        return 10;
    }
    /// <summary>
    /// The container becomes the egg's home parent, stove and slot, so a rejected drag returns it
    /// here. It becomes draggable only after the move tween ends, and its sibling index is set to
    /// the place index to match the return order.
    /// </summary>
    public void placeEggInContainer(GameObject egg, int containerPlaceNumber)
    {
        isPoistionFree[containerPlaceNumber] = false;
        egg.transform.SetParent(transform);
        egg.GetComponent<Egg>().isBoiledEgg = true;
        egg.GetComponent<BoxCollider2D>().enabled = true;
        egg.GetComponent<Egg>().containerPlaceNumber = containerPlaceNumber;
        egg.GetComponent<BakeryItems>().oldParent = gameObject;
        egg.GetComponent<BakeryItems>().stoveOccupied = gameObject;
        egg.GetComponent<BakeryItems>().originalPosition = positionsInContainer[containerPlaceNumber].gameObject;
        LeanTween.move(egg, positionsInContainer[containerPlaceNumber].position, 0.3f).setOnComplete(() =>
        {
            egg.GetComponent<BakeryItems>().isMovalbe = true;
            egg.GetComponent<BakeryItems>().siblingNumber = containerPlaceNumber;
            egg.transform.SetSiblingIndex(containerPlaceNumber);
            // The level-2 drag tutorial is shown once, guarded by a PlayerPrefs flag.
            if (PlayerPrefs.GetInt(GameConstants.level2Turial + 3, 0) == 0 && gameManager.levelNumber == 2)
            {
                PlayerPrefs.SetInt(GameConstants.level2Turial + 3, 1);
                Tutorial.instance.draggingHand(gameObject, gameManager.tutrialObjects[7]);
            }
        });

    }
}
