/*
 * Cycles a UI Image or RawImage on this object through the colors array, fading from the previous
 * color to the next over duration seconds per step and wrapping to the first entry. Start caches
 * whichever graphic exists and LateUpdate drives the fade. The coroutines switch the graphic on
 * and off in bursts of three, then pause 1.25 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class colorLerp : MonoBehaviour
{
    public Color[] colors;
    private int index;
    public float duration = 3f;
    private float timer = 0.0f;
    private Color currentColor, startColor;
    Image col;
    RawImage colR;

    void Start()
    {
        if (GetComponent<RawImage>())
        {
            colR = GetComponent<RawImage>();
        }
        if (GetComponent<Image>())
        {
            col = GetComponent<Image>();
        }
    }

    IEnumerator Blink()
    {
        while (true)
        {
            // vary the number of time to blink
            int blinktimes = 3;
            while (blinktimes > 0)
            {
                col.enabled = true;
                yield return new WaitForSeconds(0.25f);
                col.enabled = false;
                blinktimes--;
            }
            // wait for 1.25 seconds after blink()
            yield return new WaitForSeconds(1.25f);
        }
    }

    IEnumerator Blinkr()
    {
        while (true)
        {
            // vary the number of time to blink
            int blinktimes = 3;
            while (blinktimes > 0)
            {
                colR.enabled = true;
                yield return new WaitForSeconds(0.25f);
                colR.enabled = false;
                blinktimes--;
            }
            // wait for 1.25 seconds after blink()
            yield return new WaitForSeconds(1.25f);
        }
    }

    void LateUpdate()
    {
        // Color.Lerp clamps timer to 0..1; startColor begins as the default clear black, so the
        // first fade starts from transparent.
        currentColor = Color.Lerp(startColor, colors[index], timer);
        // With duration 3 and a 0.02 s frame, timer grows by about 0.0067 per frame, so one fade
        // lasts 3 seconds.
        timer += Time.deltaTime / duration;

        if (timer > 1)
        {
            // Subtracting 1 instead of zeroing keeps the overshoot, so the fades stay in step with
            // elapsed time.
            timer -= 1;
            index++;

            if (index >= colors.Length)
            {
                index = 0;
            }

            // currentColor came from the timer before it passed 1, so the next fade starts near
            // where this one ended instead of jumping.
            startColor = currentColor;
        }

        // Image wins when both components are present.
        if (col)
        {
            col.color = currentColor;
        }
        else
        {
            colR.color = currentColor;
        }
    }
}
