/*
 * Types out a Text's original content one character at a time. Start takes the text, clears the
 * box and waits delay through CoroutineUtilities.WaitForRealTime. Update then reveals characters
 * at the wordsPerSecond rate using unscaled time, so pausing the game does not stop it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class textType : MonoBehaviour
{

    public string textShownOnScreen;
    public Text textBox;

    public string fullText = "Error";
    public float wordsPerSecond = 2.0f;
    float timeElapsed = 0;

    public float delay;

    private bool hasvalues;
   
    private bool use=false;

	// Use this for initialization
	private IEnumerator Start ()
    {
        // Any Inspector value is overwritten, so the effective rate is 10 characters per unscaled
        // second.
        wordsPerSecond = 10.0f;
        textBox = GetComponent<Text>();
        fullText = textBox.text;
        textBox.text = string.Empty;
        hasvalues = true;
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(delay));
        use = true;
    }


    // Update is called once per frame
    void Update()
    {
        if (use)
        {
            timeElapsed += Time.unscaledDeltaTime;
            textShownOnScreen = GetWords(fullText, timeElapsed * wordsPerSecond);
        }
    }

    string GetWords(string text, float wordCount)
    {
        float wc = wordCount;

        // Each loop pass counts one character, so after 0.35 s the count of 3.5 stops at index 3
        // and returns the first 3 characters. The box receives the previous frame's string.
        for (int currentLetter = 0; currentLetter < text.Length; currentLetter++)
        {
            wc--;
            textBox.text = textShownOnScreen;
            if (wc <= 0) return text.Substring(0, currentLetter);
        }
        return text;
    }

}
