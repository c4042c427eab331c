/*
 * Grill item type that adds nothing to the GrillItems base class.
 */
using UnityEngine;

public class Bacon : GrillItems {

}
