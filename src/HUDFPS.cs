using System.Collections;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows a smoothed frame rate and drops graphics quality to the lowest level after repeated slow
/// samples; only runs when GamePrefs.currentMission is 0.
/// </summary>
public class HUDFPS : MonoBehaviour
{
    public Text FPSBox;

    private float accum = 0.0f; // FPS accumulated over the interval

    private int frames = 0; // Frames drawn over the interval

    private string sFPS = string.Empty;

    public bool updateColor = true;

    public bool allowDrag = true;

    public float frequency = 0.5f; // The update frequency of the fps

    // How many decimal places do you want to display
    public int nbDecimal = 1;

    private void OnEnable()
    {
        if (GamePrefs.currentMission == 0)
        {
        StartCoroutine(FPS());
        }
        else
        {
            Object.Destroy(gameObject);
        }
    }

    private void Update()
    {
        // Sums instantaneous frame rates rather than frames, so FPS() reports the average of
        // per-frame rates; a frame at timeScale 0 (no scaled time) adds nothing.
        if (Time.deltaTime > 0f)
        {
            accum += Time.timeScale / Time.deltaTime;
            ++frames;
        }
       
    }
    private IEnumerator FPS()
    {
        // Number of slow samples tolerated; the sixth sample at or below 24 fps forces quality 0,
        // about 3 seconds at the default frequency.
        int countime = 5;
        for (; ; )
        {
            // Update the FPS
            float fps = accum / frames;
            sFPS = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10));

            //Reset the accum and frames variable
            accum = 0.0f;
            frames = 0;

            if (FPSBox)
            {
                FPSBox.text = sFPS;
            }

            yield return new WaitForSeconds(frequency);

            // The counter is never reset by fast samples, so slow samples anywhere in the session
            // add up.
            if (fps <= 24 && GameSettings.graphicsQ != 0)
            {

                countime--;
                if (countime < 0)
                {
                    // Persisted so the lowered quality survives a restart.
                    PlayerPrefs.SetInt("graphicsQq", 0);
                    GameSettings.graphicsQ = 0;
                }
            }

        }
    }
}
