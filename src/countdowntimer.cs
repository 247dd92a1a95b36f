/*
 * Runs a six-hour countdown whose expiry time is persisted in PlayerPrefs under "timerCountdown",
 * so it survives restarts. OnEnable reloads the stored expiry and shows or hides objectToDisable
 * to match. LateUpdate updates the text each frame until expiry, then counts the completion in
 * "timerSetCount", hides the object, removes the key and calls weaponTest. SetTimer starts a fresh
 * countdown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class countdowntimer : MonoBehaviour
{
    public Text timeleft;
    private DateTime expiryTime;
    private TimeSpan currentTime;
    public GameObject objectToDisable; // Text or script if launches

    void OnEnable()
    {
        if (!ReadTimestamp("timerCountdown"))
            objectToDisable.SetActive(false);
        else
            objectToDisable.SetActive(true);
    }

    void LateUpdate()
    {
        // With no stored timer expiryTime stays DateTime.MinValue, so this branch is taken but
        // HasKey makes it do nothing.
        if (DateTime.Now > expiryTime)
        {
            if (PlayerPrefs.HasKey("timerCountdown"))
            {
                int count = PlayerPrefs.GetInt("timerSetCount", 0);
                count++;
                PlayerPrefs.SetInt("timerSetCount", count);
                objectToDisable.SetActive(false); // Text or script if launches
                PlayerPrefs.DeleteKey("timerCountdown");
                GetComponent<weaponTest>().ChoseWeaponForTesting();
            }
        }
        else
        {
            OnTimer();
        }
    }

    void OnTimer()
    {
        currentTime = (expiryTime - DateTime.Now);
        // Parts are not zero-padded, so 5 h 3 min 7 s shows as 5:3:7.
        timeleft.text = currentTime.Hours.ToString() + ":" + currentTime.Minutes.ToString() + ":" + currentTime.Seconds.ToString();     
    }

    void ScheduleTimer()
    {
        objectToDisable.SetActive(true);
        expiryTime = DateTime.Now.AddHours(6);
        WriteTimestamp("timerCountdown");
    }

    bool ReadTimestamp(string key)
    {
        // The "0" default marks a missing key; the DateTime is stored as a ToBinary long in string
        // form.
        long temp = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

        if (temp == 0)
            return false;

        expiryTime = DateTime.FromBinary(temp);

        return true;
    }

    void WriteTimestamp(string key)
    {
        PlayerPrefs.SetString(key, expiryTime.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    public void SetTimer()
    {
        // Clearing first means any running countdown is replaced, not extended.
        PlayerPrefs.DeleteKey("timerCountdown");
        ScheduleTimer();
    }

    void OnDisable()
    {
        PlayerPrefs.Save();
    }
}
