/*
 * Refills the cupcakes once every one of them is inactive. A clock pops in and its green bar
 * drains over ten seconds. The clock then pops out and hides, a particle burst plays where it
 * stood, and each cupcake is reactivated with isUsed cleared and a quick grow-and-shrink bounce.
 * checkIfcupCakeFinished is the only entry point and does nothing while any cupcake is still
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CupCakeManager : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    [Header("Scripts")]
    public GameObject[] cupCakes;
    public GameObject clock;

    [Header("UI Stuff")]
    public Image greenBarOfClock;
    public ParticleSystem particles;

    public void checkIfcupCakeFinished()
    {
        // A single active cupcake is enough to return early and skip the refill; with an empty
        // array the loop never runs, so the clock starts at once.
        for(int i=0; i<cupCakes.Length ; i++)
        {
            if(cupCakes[i].activeSelf)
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
            // The fill falls in 0.1 steps of time: with time 10 it is 1.0, then 0.99, 0.98 and so
            // on, and after about 100 ticks of 0.1 seconds time reaches zero and the loop ends.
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
            LeanTween.scale(clock, new Vector3(1f, 1f, 1f), 0.1f).setOnComplete(() => {

                clock.SetActive(false);
                particles.transform.position = clock.transform.position;
                particles.gameObject.SetActive(true);
                activeAllcupCakes();
            });
        });

        // This wait starts when the closing pop is queued, not when its callbacks finish, so the
        // particles are switched off about three seconds later either way.
        yield return new WaitForSeconds(3f);
        particles.gameObject.SetActive(false);

    }

    public void activeAllcupCakes()
    {
        for (int i = 0; i < cupCakes.Length; i++)
        {
            cupCakes[i].SetActive(true);
            cupCakes[i].GetComponent<CupCake>().isUsed = false;
            //LeanTween
            LeanTween.scale(cupCakes[i], new Vector3(1.1f,1.1f,1.1f),0.1f);
            StartCoroutine(rescaleCake(i,0.1f));
        }
    }
    IEnumerator rescaleCake(int cakeNumber,float wait)
    {
        yield return new WaitForSeconds(wait);
        LeanTween.scale(cupCakes[cakeNumber], Vector3.one, 0.1f);
    }
}
