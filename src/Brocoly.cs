/*
 * Fry item type that adds nothing to the FryItems base class.
 */
using UnityEngine;

public class Brocoly : FryItems {

}
