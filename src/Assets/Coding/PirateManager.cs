/*
 * Sends a pirate from a per-slot array to grab that slot's coins. The pirate walks in, takes the
 * coins if they are still active and counts the slot as served through GameManager. It then walks
 * out and is reset to the start marker for the next call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PirateManager : MonoBehaviour {
    [Header ("Managers")]
    public GameManager gameManager;
    [Header ("GameObjects")]
    public GameObject[] pirates;
    public GameObject[] positions;
    public GameObject[] startEndPositions;

    [Header ("Ui Stuff")]
    public Sprite[] simpleBody;
    public Sprite[] withHand;

    [Header ("Other Variables")]
    public float[] enterWait;
    public float[] leaveWait;

    public void callPirate (GameObject coins, int number) {
        StartCoroutine(pickCoins (coins,number));
    }

    /// <summary>
    /// number indexes pirates, positions, enterWait and leaveWait alike. The same random index
    /// picks both sprites, so withHand needs at least as many entries as simpleBody.
    /// </summary>
    IEnumerator pickCoins (GameObject coins,int number) {

        pirates[number].SetActive(true);
        int randomPirate = UnityEngine.Random.Range(0,simpleBody.Length);
        pirates[number].GetComponent<Image>().sprite = simpleBody[randomPirate];
        pirates[number].SetActive(true);

        if( coins.activeSelf) {
            SoundManager.instance.pirateSound(GameConstants.Volume);
            LeanTween.move(pirates[number],positions[number].transform.position,enterWait[number]);
            yield return new WaitForSeconds(enterWait[number]);   
            
            // The coins are rechecked after the walk-in wait and again after the hand sprite
            // appears. If they were deactivated meanwhile, the pirate leaves without counting a
            // serve.
            if( coins.activeSelf) {

                pirates[number].GetComponent<Image>().sprite = withHand[randomPirate];
                yield return new WaitForSeconds(0.1f);

                if( coins.activeSelf) {
                coins.SetActive(false);
                // Taking the coins frees the slot and counts a served customer, which also
                // schedules the end-of-level check.
                gameManager.customerServedSendNextIfAvailable(number);
                gameManager.updateUI();
                }
                yield return new WaitForSeconds(0.1f);
                pirates[number].GetComponent<Image>().sprite = simpleBody[randomPirate];
            }          

            SoundManager.instance.pirateSound(GameConstants.Volume);
            LeanTween.move(pirates[number],startEndPositions[1].transform.position,leaveWait[number]);
            yield return new WaitForSeconds(leaveWait[number]);
            pirates[number].SetActive(false);
            // Moving the pirate back to startEndPositions[0] while it is hidden sets up its next
            // entry.
            pirates[number].transform.position = startEndPositions[0].transform.position;

        }
    } 
}
