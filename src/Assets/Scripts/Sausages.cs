using UnityEngine;
using UnityEngine.EventSystems;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// product inherits from GrillItem and uses is parents properties
/// </summary>
public class Sausages : GrillItems
{
   

}
