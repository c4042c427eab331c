using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public int totalScore;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// The persisted value is the source. The field is overwritten from PlayerPrefs before adding.
    /// </summary>
    public void addScore(int score)
    {
        totalScore = PlayerPrefs.GetInt(GameConstants.totalScore, 0);
        totalScore += score;
        PlayerPrefs.SetInt(GameConstants.totalScore, totalScore);
    }
}
