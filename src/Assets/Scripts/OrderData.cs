/*
 * Awake keeps the first instance as the static singleton, and Start then loads the GameData text
 * asset from Resources and parses it with LitJson into jsonObject.
 */
using LitJson;
using UnityEngine;

public class OrderData : MonoBehaviour
{
    public static OrderData instance;

    public string jsonString;
    public JsonData jsonObject;

    // Start is called before the first frame update
    void Start()
    {
        TextAsset LevelsData = (TextAsset)Resources.Load("GameData");

        jsonString = LevelsData.text;
        jsonObject = JsonMapper.ToObject(jsonString);
    }

    private void Awake()
    {
        if(instance== null)
        {
            instance = this;
        }
    }
}
