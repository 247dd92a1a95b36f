/*
 * On each enable it runs one of two timers. By default it mirrors the object's X scale (unless
 * disableInvert is set), waits timeToDisable via CoroutineUtilities.WaitForRealTime, then
 * deactivates the object. With disableDestroy it waits the same time, restarts Fade by toggling it
 * off and on, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class TimerDisable : MonoBehaviour
{
    public bool disableInvert;
    public bool disableDestroy;
    public GameObject Fade;
    public float timeToDisable =0.5f;
    void OnEnable()
    {
        if (!disableDestroy)
          StartCoroutine("TimeX");
       else
          StartCoroutine("TimeDisable");
    }

    IEnumerator TimeX()
    {
        if (!disableInvert)
        {
            Debug.Log("Invert");
            Vector3 theScale = transform.localScale;
            // The flip is never undone, so each enable reverses the previous facing.
            theScale.x *= -1;
            transform.localScale = theScale;
        }
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(timeToDisable));
        gameObject.SetActive(false);

    }


    IEnumerator TimeDisable()
    {        
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(timeToDisable));
        if (Fade != null)
        {
            Fade.SetActive(false);
            Fade.SetActive(true);
        }
        Destroy(gameObject);
    }
}
