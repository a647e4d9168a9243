/*
 * Runs a timed eye-blink sequence for two eye objects and then hands control to one Animator.
 * Start launches StartAnimations by name. That coroutine waits 5 s, starts the stag blink, and 3 s
 * later starts the bear blink, so the two run at the same time. Each blink hides the eyes briefly
 * and shows them again, and each routine ends by switching which Animator is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationsController : MonoBehaviour {

    public GameObject StagEyes;
    public GameObject BearEyes;

    IEnumerator StagEyesBlink()
    {
        StagEyes.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        StagEyes.SetActive(true);

        yield return new WaitForSeconds(3);
        StagEyes.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        StagEyes.SetActive(true);

        yield return new WaitForSeconds(3);
        StagEyes.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        StagEyes.SetActive(true);

        // The stag routine ends about 12.5 s after Start (the 5 s delay plus 7.5 s of waits),
        // enabling the stag Animator and disabling the bear one.
        StagEyes.GetComponent<Animator>().enabled = true;
        BearEyes.GetComponent<Animator>().enabled = false;
    }

    //def Koroutina zmurkanja
    IEnumerator BearEyesBlink()
    {
        BearEyes.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        BearEyes.SetActive(true);

        yield return new WaitForSeconds(5);
        BearEyes.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        BearEyes.SetActive(true);

        yield return new WaitForSeconds(3);
        BearEyes.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        BearEyes.SetActive(true);

        // This wait ignores Time.timeScale. The bear routine ends near 22.3 s (started at 8 s,
        // plus 14.3 s of waits), after the stag routine, so its Animator choice is the one that
        // stays.
        yield return new WaitForSecondsRealtime(5f);

        BearEyes.GetComponent<Animator>().enabled = true;
        StagEyes.GetComponent<Animator>().enabled = false;

    }

    IEnumerator StartAnimations()
    {
        yield return new WaitForSeconds(5);
        StartCoroutine(StagEyesBlink());
        yield return new WaitForSeconds(3);
        StartCoroutine(BearEyesBlink());
        yield return new WaitForSeconds(3);
    }

    void Start()
    {
        StartCoroutine("StartAnimations");
    }




    // Update is called once per frame
    void Update () {
		
	}
}
