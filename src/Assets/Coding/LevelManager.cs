/*
 * Drives the level map. On Start each level entry plays its animations. runTruckAnimation moves
 * the truck to the chosen level's marker, restores the last saved scroll position, scrolls up
 * toward the new value and then plays that level's truck clip. The scroll target is saved to
 * PlayerPrefs, so the next run starts from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

    [Header ("GameObjects")]
    public GameObject truck;
    public GameObject scrollView;
    public GameObject[] animationPositionsOfTruck;

    [Header ("Scripts")]
    public Level[] level;
    public Sprite[] ship;

    [Header ("Other Variables")]
    public float previosValueOfScroll;
    public bool isPressed;

    // Use this for initialization
    void Start () {
      playAnimationsOfLevel ();
    }
    
    public void playAnimationsOfLevel () {

        for(int i=0; i<level.Length; i++) {
            level[i].playAnimations();
        }
    }

    /// <summary>
    /// number is 1-based, so level 1 uses marker 0. Levels 1 to 6 show the first ship sprite and
    /// levels 7 and above the second.
    /// </summary>
    public void runTruckAnimation ( int number, float valueOfScroll) {

      if (number < 7) {
        truck.GetComponent<Image>().sprite = ship[0];
      }else  {
        truck.GetComponent<Image>().sprite = ship[1];
      }

      truck.transform.position = animationPositionsOfTruck[number-1].transform.position;
      truck.transform.rotation = animationPositionsOfTruck[number-1].transform.rotation;

      previosValueOfScroll = PlayerPrefs.GetFloat ("PreviosValueOfScrollLevel",0.0f);
      scrollView.GetComponent<Scrollbar>().value = previosValueOfScroll;

      Debug.Log(number);
      StartCoroutine (scrollTheViewOfLevel(1.0f,valueOfScroll,number));

    }

  /// <summary>
  /// Raises the scrollbar by 0.01 every 0.1 s and stops only once at least time seconds have passed
  /// and the target is reached. It never scrolls down, so a lower target just waits out the time.
  /// Example: going from 0.20 to 0.30 takes about ten steps, roughly one second.
  /// </summary>
  IEnumerator scrollTheViewOfLevel(float time, float value, int levelNumber) {

    while (true) {
      if (previosValueOfScroll < value) {
            previosValueOfScroll += 0.01f;
            scrollView.GetComponent<Scrollbar>().value = previosValueOfScroll;
      } 

      time -= 0.1f;
      yield return new WaitForSeconds (0.1f);

      if(time <= 0.0f && previosValueOfScroll >= value) {
        break;
      }
    }

    PlayerPrefs.SetFloat("PreviosValueOfScrollLevel",value);
    SoundManager.instance.shipSound(GameConstants.Volume);
    Animation truckAnimation = truck.GetComponent<Animation>();
    // The clip is looked up using the level number as its name, for example "3".
    string animName = truckAnimation[levelNumber.ToString()].name;
    truckAnimation.Play (animName);
  }

  public void changeImageOfShip () {
    truck.GetComponent<Image>().sprite = ship[1];
  }
}
