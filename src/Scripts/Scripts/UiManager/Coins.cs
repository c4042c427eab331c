/*
 * Tracks coins earned this session for the on-screen label, plus a running total saved in
 * PlayerPrefs under GameConstants.totalCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
    [Header("Managers")]
    public UiManager uiManager;
    [Header("UI Stuff")]
    public Text coinsText;
    [Header("Variables")]
    public int earnedCoins;
    public int totalCoins;
    // Start is called before the first frame update
    void Start()
    {
        coinsText.text = earnedCoins.ToString();
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
    }

    public void addCoins(int coins)
    {
        earnedCoins += coins;
        totalCoins += coins;
        coinsText.text = earnedCoins.ToString();
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
    }

    public void subtractCoins(int coins)
    {
        SoundManager.instance.coinsSubtractSound(GameConstants.Volume);
        // The saved total is re-read and always reduced by the full amount, even below zero. The
        // session counter drops only when it is at least 10: with earnedCoins 5 and coins 10, the
        // label stays 5 while the total falls by 10.
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        if (earnedCoins >= 10)
        {
            earnedCoins -= coins;
            coinsText.text = earnedCoins.ToString();
        }
        totalCoins -= coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
    }
}
