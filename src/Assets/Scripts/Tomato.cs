using UnityEngine;
using UnityEngine.EventSystems;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// products that have to be cooked are inherits from FryItems and uses its properties
/// </summary>
public class Tomato : FryItems
{

}
