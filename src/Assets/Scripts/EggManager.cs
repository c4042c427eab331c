/*
 * Refills the eggs once all of them are inactive. A clock appears with a bounce and its green bar
 * counts down over ten seconds. The clock then bounces out and hides, particles play at its
 * position, and every egg is reactivated with isUsed reset and a short scale bounce. Call
 * checkIfEggsFinished after an egg is taken; it returns at once while any egg remains active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EggManager : MonoBehaviour
{
    [Header("Manager")]
    public GameManager gameManager;

    [Header("Scripts")]
    public GameObject[] eggs;
    public GameObject clock;

    [Header("UI Stuff")]
    public Image greenBarOfClock;
    public ParticleSystem particles;

    public void checkIfEggsFinished()
    {
        for (int i = 0; i < eggs.Length; i++)
        {
            // Any active egg stops the refill, and an empty eggs array starts the clock straight
            // away because the loop body never runs.
            if (eggs[i].activeSelf)
            {
                return;
            }
        }
        StartCoroutine(runClockAnimation(10f));
    }

    //10 sec is the time that Animation will take to complete
    IEnumerator runClockAnimation(float time)
    {
        clock.SetActive(true);
        LeanTween.scale(clock, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(clock, new Vector3(1f, 1f, 1f), 0.1f);
        });

        yield return new WaitForSeconds(0.3f);

        float constantTime = time;
        while (true)
        {
            // time / constantTime gives the share of time left: with 10 it starts at 1.0 and loses
            // 0.01 per 0.1 second tick until time drops to zero or below.
            float decreasingRatio = (time / constantTime);
            greenBarOfClock.fillAmount = decreasingRatio;
            time -= 0.1f;
            yield return new WaitForSeconds(0.1f);
            if (time <= 0)
            {
                break;
            }
        }

        LeanTween.scale(clock, new Vector3(1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() =>
        {
            LeanTween.scale(clock, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(()=> {

                clock.SetActive(false);
                particles.transform.position = clock.transform.position;
                particles.gameObject.SetActive(true);
                activeAllEggs();
            });
        });

        // The three-second wait overlaps the closing tweens, so particles switched on in the
        // callback are turned off here about three seconds later.
        yield return new WaitForSeconds(3f);
       particles.gameObject.SetActive(false);

    }

    public void activeAllEggs()
    {
        for (int i = 0; i < eggs.Length; i++)
        {
            eggs[i].SetActive(true);
            // isUsed is cleared so the egg can be picked up and served again; the bounce grows it
            // to 1.1, and rescaleEgg returns it to Vector3.one after 0.1 seconds.
            eggs[i].GetComponent<Egg>().isUsed = false;
            //LeanTween
            LeanTween.scale(eggs[i], new Vector3(1.1f,1.1f,1.1f),0.1f);
            StartCoroutine(rescaleEgg(i,0.1f));
        }
    }
    IEnumerator rescaleEgg(int eggNumber,float wait)
    {
        yield return new WaitForSeconds(wait);
        LeanTween.scale(eggs[eggNumber], Vector3.one, 0.1f);
    }
}
