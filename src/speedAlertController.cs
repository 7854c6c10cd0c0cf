/*
 * Slides an alert into view whenever it is enabled. After a set time it slides back down and
 * deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class speedAlertController : MonoBehaviour
{

    public float alertTime;
    public float alertSpeed = 1.4f;
    // Use this for initialization
    void OnEnable()
    {
        // This tween runs alongside the coroutine, so alertTime counts from the moment of
        // enabling.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(0, 0, 0), "time", 1, "easetype", iTween.EaseType.easeOutSine, "islocal", true));
        StartCoroutine(GoBack());
    }

    IEnumerator GoBack()
    {
        // The move back starts after alertTime seconds. Disabling the object stops the coroutine,
        // and each enable starts it afresh.
        yield return new WaitForSeconds(alertTime);
        iTween.MoveTo(
            gameObject, iTween.Hash("position",
                new Vector3(0, -150, 0), "time", 1, "easetype", iTween.EaseType.easeOutSine, "islocal", true));
        // This waits out the one-second tween before hiding.
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }


}
