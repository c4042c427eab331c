/*
 * Starts filling on every juicer in its array; GameManager.startGame calls it once when play
 * begins.
 */
using UnityEngine;

public class JuiceManager : MonoBehaviour {

    [Header ("Managers")]
    public GameManager gameManager;
    [Header ("Scripts")]
    public Juicer[] juicer;

    public void startPouringJuice () {

        for (int i=0; i<juicer.Length; i++) {
            juicer[i].startFillingDrinks();
        }
    }
}
