/*
 * Drives a progress bar from the number shown in referenceText, taking one of five paths that
 * OnEnable picks each time the object is enabled. Without blockMode, an Animator clip named
 * sliderAnim acts as the bar. The clip is frozen at once at the matching frame (frameStep),
 * re-frozen whenever the text changes (AutoUpdate), or played and then stopped after a time scaled
 * by the number. With blockMode, the Slider value moves instead: it either follows the text or a
 * mission time every second (AutoUpdate), or steps once toward the number while Fill changes
 * colour. _upgrade raises the number and animates the bar to it, writing each step back into
 * referenceText.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlidePlay : MonoBehaviour
{
    public bool AutoUpdate;
    Animator _animator;
    float anim_length;
    public bool frameStep;
    public bool blockMode;
    public Text referenceText;
    public GameObject chainObj;
    /// <summary>
    /// Last value applied by autoUPDT, starting at 0; a tick only replays the animator when the
    /// parsed text differs from it.
    /// </summary>
    float referenceNumber;
    Slider Bar;
    public Image Fill;
    public float upgradeAdd;
    public float upgradeSubstract;
    public Color defaultColor;
    public bool autoCalc;
    /// <summary>
    /// Target value shared by InstBlocks and upgrd; whichever coroutine set it last leaves its
    /// target here.
    /// </summary>
    float statNumber;
    public bool nicetime;
    public bool SmalNum;

    void Awake()
    {
        // The Animator is only looked up outside blockMode, so every animator path below relies on
        // blockMode being false; the Slider is fetched in both modes.
        if (!blockMode)
        {
            _animator = GetComponent<Animator>();
        }
        Bar = GetComponent<Slider>();
    }
    void OnEnable()
    {

        // Clears coroutines left from an earlier enable, so re-enabling does not stack a second
        // polling loop.
        StopAllCoroutines();
        if (!blockMode)
        {
            if (AutoUpdate)
            {
                StartCoroutine("autoUPDT");
                return;
            }
            else if (!frameStep)
            {
                StartCoroutine("StartCalc");
                return;
            }
            else
            {
                // The number is read as a percentage of the clip: text 40 gives normalized time
                // 0.4, and speed 0 holds that frame.
                float referenceNumber = System.Single.Parse(referenceText.text);

                _animator.Play("sliderAnim", 0, 0.01f * referenceNumber);
                _animator.speed = 0;
            }

        }
        else
        {
            if (AutoUpdate)
            {
                StartCoroutine("clock");
            }
            else
            {
                // Yellow marks a move in progress; InstBlocks restores defaultColor once the bar
                // settles.
                Fill.color = Color.yellow;
                StartCoroutine("InstBlocks");
            }


        }
    }


    /// <summary>
    /// Once a second, re-parses the text and, only when it has changed, freezes the clip at the new
    /// percentage and switches chainObj off and on, so that object's own OnEnable handlers run
    /// again.
    /// </summary>
    IEnumerator autoUPDT()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            if (referenceNumber != System.Single.Parse(referenceText.text))
            {
                referenceNumber = System.Single.Parse(referenceText.text);

                _animator.Play("sliderAnim", 0, 0.01f * referenceNumber);
                _animator.speed = 0;

                if (chainObj != null)
                {
                    chainObj.SetActive(false);
                    chainObj.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Plays the clip from 1% and stops it after the share of the clip length given by the number.
    /// With a 2 s clip and text 40, it stops after 0.8 s, near 41% of the clip. The parse goes into
    /// a local, so the referenceNumber field is left untouched.
    /// </summary>
    IEnumerator StartCalc()
    {

        yield return new WaitForSeconds(0.05f);

        float referenceNumber = System.Single.Parse(referenceText.text);

        // With autoCalc, a negative number becomes 0, so the stop is scheduled with zero delay.
        if (autoCalc == true && referenceNumber < 0)
        {
            referenceNumber = 0;
        }


        _animator.speed = 1;
        RuntimeAnimatorController ac = _animator.runtimeAnimatorController;

        // Finds the clip length by name; if no clip is named sliderAnim, anim_length keeps its
        // earlier value (0 at first) and the stop comes with zero delay.
        for (int i = 0; i < ac.animationClips.Length; i++)
        {
            if (ac.animationClips[i].name == "sliderAnim")
            {
                anim_length = ac.animationClips[i].length;//trajanje animacije
            }
        }

        _animator.Play("sliderAnim", 0, 0.01f);

        Invoke("StopAnim", (anim_length / 100.0f) * referenceNumber);
    }

    void StopAnim()
    {
        Debug.Log("Stop");
        _animator.speed = 0;
    }

    /// <summary>
    /// Steps Bar.value toward the parsed number once per frame, by 1, or by 0.01 with SmalNum.
    /// After half a second it snaps to the exact number and restores defaultColor. After another
    /// half second it turns Fill blue if the bar is within 0.01 of its maximum. When the bar
    /// already equals the number, nothing runs and Fill stays yellow.
    /// </summary>
    IEnumerator InstBlocks()
    {


        yield return new WaitForEndOfFrame();

         statNumber = System.Single.Parse(referenceText.text);


        if (Bar.value != statNumber)
        {

            ////////for int values///////

            if (!SmalNum)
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
            }

                /////////for float values//////////

            else
            {

                if (Bar.value < statNumber)
                {
                    while (Bar.value < statNumber)
                    {
                        Bar.value =Bar.value + 0.01f;

                        yield return new WaitForEndOfFrame();
                    }

                }
                else
                {
                    while (Bar.value > statNumber)
                    {
                        Bar.value = Bar.value - 0.01f;

                        yield return new WaitForEndOfFrame();
                    }

                }






            }
            yield return new WaitForSeconds(0.5f);
            // The steps can pass the target, e.g. 3 stepping toward 7.5 ends at 8, so the exact
            // number is set here.
            Bar.value = statNumber;
            Fill.color = defaultColor;


            yield return new WaitForSeconds(0.5f);

            if ((Bar.maxValue - 0.01f) < Bar.value)
            {
                Fill.color = Color.blue;
            }

        }

    }
    /// <summary>
    /// Starts upgrd; it runs alongside whatever coroutine OnEnable started.
    /// </summary>
    public void _upgrade()
    {

        StartCoroutine("upgrd");

    }
    /// <summary>
    /// With nicetime, the maximum is read once from HUDControl.MissionTime, and the value is
    /// re-read from it every second. Otherwise, after 3 s, the maximum is the parsed text at that
    /// moment and the value follows the text every second. Both loops run until the object is
    /// disabled.
    /// </summary>
    IEnumerator clock()
    {
        if (nicetime)
        {
            Bar.maxValue = HUDControl.MissionTime;

            while (true)
            {
                yield return new WaitForSeconds(1f);
                Bar.value = HUDControl.MissionTime;
            }
        }
        else
        {
            yield return new WaitForSeconds(3f);
            Bar.maxValue = System.Single.Parse(referenceText.text);
            while (true)
            {
                yield return new WaitForSeconds(1f);
                Bar.value = System.Single.Parse(referenceText.text);
            }
        }

    }
    /// <summary>
    /// Turns Fill red, raises the number from the text and climbs toward it one step per 0.1 s,
    /// writing each step into referenceText. For example, text 20 with maximum 50 gives a target
    /// near 26, reached in six steps. When the bar is already above the target, it drops one step
    /// per frame without touching the text.
    /// </summary>
    IEnumerator upgrd()
    {

        Fill.color = Color.red;
        statNumber = System.Single.Parse(referenceText.text);

        //za integer
        if (!SmalNum)
        {
            // An upgrade raises the stat by 30% for whole numbers, at most to the bar's maximum; the
            // float branch multiplies by 10 instead.
            statNumber = Mathf.Min(statNumber * 1.3f, Bar.maxValue);
            if (Bar.value < statNumber)
            {
                while (Bar.value < statNumber)
                {

                    Bar.value++;
                    yield return new WaitForSeconds(0.1f);
                    referenceText.text = "" + Bar.value;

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

        }

        //za float
        else
        {

            statNumber = Mathf.Min(statNumber * 10f, Bar.maxValue);

            if (Bar.value < statNumber)
            {
                while (Bar.value < statNumber)
                {
                    Bar.value=Bar.value+0.01f;
                    yield return new WaitForSeconds(0.1f);
                    referenceText.text = "" + Bar.value;
                }

            }
            else
            {
                while (Bar.value > statNumber)
                {
                    Bar.value=Bar.value-0.01f;

                    yield return new WaitForEndOfFrame();
                }

            }
        }





        // A whole-number climb can end past a fractional target, e.g. 21 raised to 27.3 stops at
        // 28, so the exact target is set here.
        Bar.value = statNumber;


        yield return new WaitForSeconds(0.5f);

        Fill.color = Color.yellow;
        // Blue needs exact equality with the maximum, which the Min cap above produces whenever
        // the raised number meets or exceeds it.
        if (Bar.maxValue == Bar.value)
        {
            Fill.color = Color.blue;

        }


    }
}
