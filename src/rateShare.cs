/*
 * Decides once per enable whether to show the rate prompt by comparing a stored threshold with a
 * stored counter; later moves the threshold ahead, while never and _rateUs store non-positive
 * values that block it.
 */
using UnityEngine;
using UnityEngine.UI;

public class rateShare : MonoBehaviour {
    public GameObject RateUs;
	public int daysUntilPrompt;
    private int _RateOnTimesStarted;
    private int _currentTimes;
    public float timeSpentInApp = 1.5f;
    public int usesUntilPrompt = 3;
    public int reapeatAfterUses = 3;

    void OnEnable()
    {
        // Disabling itself at once keeps this a single check per enable.
        enabled = false;

        _RateOnTimesStarted = PlayerPrefs.GetInt("brojPokretanjaRate", usesUntilPrompt);
        _currentTimes = PlayerPrefs.GetInt("brojPokretanjaNov", 0);
        Debug.LogWarning("RATE" + _RateOnTimesStarted + "|| Current" + _currentTimes + "|| Days" + GamePrefs.DaysPlayed); 
        // Needs more than timeSpentInApp minutes since startup, so 1.5 means 90 seconds, plus the
        // network flag.
        if ((Time.realtimeSinceStartup / 60) > timeSpentInApp && androidCall.imaNet)
        {
            // Invoked by name, so renaming Delay breaks this call.
            Invoke("Delay", 0.25f);
        }
        
    }
    void Delay()
    {
        RateUs.SetActive(false);
        // Example: threshold 3 and counter 3 shows the prompt, and later then stores 6.
        if (GamePrefs.DaysPlayed >= daysUntilPrompt  && _RateOnTimesStarted <= _currentTimes & _RateOnTimesStarted >0)
        {

            later();
            RateUs.SetActive(true);
        }
    }

    public void later()
    {
        PlayerPrefs.SetInt("brojPokretanjaRate", _currentTimes + reapeatAfterUses);
        PlayerPrefs.Save();
    }
    public void never()
    {
            PlayerPrefs.SetInt("brojPokretanjaRate", -5);
            PlayerPrefs.Save();
    }

    public void _rateUs ()
    {
            PlayerPrefs.SetInt("brojPokretanjaRate", -3);
            PlayerPrefs.Save();
        Application.OpenURL("market://details?id=com.example.shootergame");
            
    }
}
