/*
 * Moves the attached Slider toward the number in referenceText one unit per frame, then sets it to
 * the exact number. Without autoUpdate this happens once, after a 1.5 s wait through
 * CoroutineUtilities.WaitForRealTime. With autoUpdate, the check repeats every 0.5 s for as long
 * as the object stays active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class sliderCalc : MonoBehaviour
{
    float referenceNumber;
    public Text referenceText;
    Slider Bar;
    public bool autoUpdate;

    float statNumber;

    void OnEnable()
    {


        // The Slider is looked up on every enable, before either coroutine reads it.
        Bar = GetComponent<Slider>();

        if (autoUpdate == false)
        {
            StartCoroutine("Calculus");
        }


        if (autoUpdate == true)
        {
            StartCoroutine("CalculusAuto");
        }
    }


    IEnumerator Calculus()
    {
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.5f));

        statNumber = System.Single.Parse(referenceText.text);

        //for int values
        if (Bar.value != statNumber)
        {

            if (Bar.value < statNumber)
            {
                while (Bar.value < statNumber)
                {
                    Bar.value++;

                    yield return new WaitForEndOfFrame();
                }

            }
            else
            {
                while (Bar.value > statNumber)
                {
                    Bar.value--;

                    yield return new WaitForEndOfFrame();
                }

            }

           



            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.1f));
            // Stepping by whole units can pass a fractional target, e.g. 3 toward 7.5 ends at 8,
            // so the exact number is written here.
            Bar.value = statNumber;
        }
    }

    IEnumerator CalculusAuto()
    {
        while (true)
        {



            // The text is re-parsed each cycle; when it already equals the bar, the cycle goes
            // straight to the 0.5 s wait.
            statNumber = System.Single.Parse(referenceText.text);

            //for int values
            if (Bar.value != statNumber)
            {

                if (Bar.value < statNumber)
                {
                    while (Bar.value < statNumber)
                    {
                        Bar.value++;

                        yield return new WaitForEndOfFrame();
                    }

                }
                else
                {
                    while (Bar.value > statNumber)
                    {
                        Bar.value--;

                        yield return new WaitForEndOfFrame();
                    }

                }

                yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.1f));
                Bar.value = statNumber;
            }
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.5f));
        }
    }
}
