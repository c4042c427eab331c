/*
 * Holds one public name string on a GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderItem : MonoBehaviour
{
    public string name;
}
