/*
 * Coroutine helper that yields every frame until the given real seconds elapse, ignoring
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class CoroutineUtilities : MonoBehaviour
{

    public static IEnumerator WaitForRealTime(float delay)
    {
        float pauseEndTime = Time.realtimeSinceStartup + delay;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return null;
        }
    }

}
