/*
 * Hides a coach overlay for good once it has been dismissed, using a persistent flag that Start
 * checks.
 */
using UnityEngine;
using System.Collections;

public class BDCoachOnce : MonoBehaviour {

    public BRANELORPersistentInt coachChecked;

    // Use this for initialization
    void Start () {
        if (coachChecked.val == 1)
        {
            gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Sets the persistent flag before hiding, so every later Start keeps the object inactive.
    /// </summary>
    IEnumerator onClickCoach()
    {
        coachChecked.val = 1;
        gameObject.SetActive(false);
        yield return null;
    }

}
