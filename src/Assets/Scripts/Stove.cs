using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// base class for toaster and small grill
/// </summary>
public class Stove : MonoBehaviour
{
    /// <summary>
    /// Manager
    /// </summary>
    [Header("Manager")]
    public StoveManager stoveManager;

    /// <summary>
    /// Particles
    /// </summary>
    [Header("Particles")]
    public ParticleSystem smoke;

    /// <summary>
    /// GameObjects
    /// </summary>
    [Header("GameObjects")]
    public GameObject parentOfSmoke;

    /// <summary>
    /// Other Variables
    /// </summary>
    [Header("Other Variables")]
    public bool isFree;
    /// <summary>
    /// Set only by the burn coroutines: false while waiting, true once the item has burnt.
    /// </summary>
    public bool isItemBurnt;


    /// <summary>
    /// Ui Stuff
    /// </summary>
    [Header("Ui Stuff")]
    public Image fadeImage;

    /// <summary>
    /// Coroutine
    /// </summary>
    [Header("Coroutine")]
    public Coroutine burntCoruitne;

    /// <summary>
    /// do off smoke
    /// </summary>
    public virtual void doOffSmoke()
    {
    }
}
