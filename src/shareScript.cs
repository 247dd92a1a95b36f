/*
 * Runs a reward panel that counts a video-reward amount up from zero and plays a sound while a
 * reward video is available. It pays one gold the first time the player shares through the Android
 * share sheet, the Twitter or Google+ share pages, or opens the store rating page. Each one-time
 * reward is remembered under its own PlayerPrefs key, which OnEnable reads to disable the matching
 * button. VIDEOREWARDMONEY is static, so its value is shared by every instance and kept between
 * enables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

public class shareScript : MonoBehaviour
{
    public GameObject videorewardButton;
    public GameObject shareButton;
    public GameObject ratebutton;
    public GameObject SHARETW;

    public GameObject SHAREGPLUS;

    public static int VIDEOREWARDMONEY = 0;

    public Text VIDEOREWARDTEXT;
    public Text VideoRewardCount;
    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";




    public static string descriptionParam;

    private string appStoreLink;


    /**
     * GooglePlus constants
     */
    private const string GOOGLEPLUS_ADDRESS = "https://plus.google.com/share?url=";


    private string subject = "Check out this cool game!";
    private string body = "https://play.google.com/store/apps/details?id=com.cyreren.fallencity";

    private void Awake()
    {
        // The amount is 30 times a random factor from 1 to 3 times GamePrefs.missionProgress,
        // truncated: factor 2.0 and progress 3 give 180.
        VIDEOREWARDMONEY = (int)(UnityEngine.Random.Range(1f, 3f) * 30f * GamePrefs.missionProgress);

    }

    void OnEnable()
    {
        // A roll of 0, e.g. with missionProgress 0, is retried on every enable.
        if (VIDEOREWARDMONEY < 1)
        {
            VIDEOREWARDMONEY = (int)(UnityEngine.Random.Range(1f, 3f) * 30f * GamePrefs.missionProgress);

        }
        // The remaining count defaults to 5 when the videoreward key has never been written.
        VideoRewardCount.text = "watch " + PlayerPrefs.GetInt("videoreward", 5).ToString() + " more times to get 2 gold";
        StartCoroutine(CountToForGold(VIDEOREWARDMONEY));

        // The sound started here is stopped when the count-up finishes, or at once when no video
        // is ready.
        if (androidCall.imaRewardVideo)
        {
            videorewardButton.SetActive(true);
            GetComponent<AudioSource>().Play();

        }
        else
        {
            videorewardButton.SetActive(false);
            GetComponent<AudioSource>().Stop();
        }



        // Each flag below is written by its share or rate handler once its gold has been paid.
        if(PlayerPrefs.GetInt("brojPokretanjaRate")==-3)
        {
            ratebutton.GetComponent<Button>().interactable = false;
        }
        if (PlayerPrefs.GetInt("brojshare") == 1)
        {
            shareButton.GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefs.GetInt("SHAREGPLUS") == 1)
        {
            SHAREGPLUS.GetComponent<Button>().interactable = false;

        }
        if (PlayerPrefs.GetInt("SHARETW") == 1)
        {
            SHARETW.GetComponent<Button>().interactable = false;

        }



    }
    /// <summary>
    /// Counts the text from 0 to target over 3 s of frame time, truncating each value to a whole
    /// number and showing it in fixed-point format, e.g. halfway to 180 shows 90 with decimals. The
    /// exact target is written after the loop, because the last frame stops short of it.
    /// </summary>
    private IEnumerator CountToForGold(int target)
    {
        float duration = 3f;
        float current = 0f;
        Text currenttext = VIDEOREWARDTEXT;
        int start = 0;


        for (float timer = 0; timer < duration; timer += Time.deltaTime)
        {

            float progress = timer / duration;
            current = (int)Mathf.Lerp(start, target, progress);

            currenttext.text = (current).ToString("F");
            yield return null;
        }
        currenttext.text = (target).ToString("F");

        GetComponent<AudioSource>().Stop();

    }

    public void shareText()
    {
        // Builds an ACTION_SEND intent for plain text carrying the subject and the store link,
        // wraps it in a chooser and starts it from Unity's current activity; this needs the
        // Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[0]);
        intentObject.Call<AndroidJavaObject>("setAction", new object[]{intentClass.GetStatic<string>("ACTION_SEND")});
        intentObject.Call<AndroidJavaObject>("setType", new object[]{"text/plain"});
        intentObject.Call<AndroidJavaObject>("putExtra", new object[]{intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject});
        intentObject.Call<AndroidJavaObject>("putExtra", new object[]{intentClass.GetStatic<string>("EXTRA_TEXT"), body});
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", new object[]{intentObject, "Share Via"});
        currentActivity.Call("startActivity", jChooser);
        // The flag is set after the chooser opens, whether or not anything was shared, and greys
        // out the button on the next OnEnable; the gold is given the first time only.
        if (PlayerPrefs.GetInt("brojshare") != 1)
        {
            PlayerPrefs.SetInt("brojshare", 1);
            PlayerPrefs.Save();

            GamePrefs.gold += 1;
        }

    }

    public void sharePicture()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent", new object[0]);
        intentObject.Call<AndroidJavaObject>("setAction", new object[]{intentClass.GetStatic<string>("ACTION_SEND")});
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // Shares a JPEG from a fixed path on external storage; unlike the other share handlers, it
        // pays no gold and sets no flag.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", new object[]{"file:///sdcard/expl.jpg"});
        intentObject.Call<AndroidJavaObject>("putExtra", new object[]{intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject});
        //use image/jpeg for jpegs..
        intentObject.Call<AndroidJavaObject>("setType", new object[]{"image/jpeg"});
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", new object[]{intentObject, "YO BRO! WANNA SHARE?"});
        currentActivity.Call("startActivity", jChooser);
    }



    public void ShareToTW(string linkParameter)
    {
        appStoreLink = "https://play.google.com/store/apps/details?id=com.cyreren.fallencity";
        string textMessage = "Check out this cool game!";
        descriptionParam = "Prepare for the real zombie infestation!";

        // The message, the description, a label and the store link are joined with newlines and
        // URL-escaped into the tweet's text parameter.
        Application.OpenURL(TWITTER_ADDRESS +
                "?text=" + WWW.EscapeURL(textMessage + "\n" +
                        descriptionParam + "\n" +
                        "Get the Game:" + "\n" + appStoreLink));

        // Only the key's presence is tested, so the gold is paid once; the stored 1 is what
        // OnEnable checks to disable the button.
        if (!PlayerPrefs.HasKey("SHARETW"))
        {
            PlayerPrefs.SetInt("SHARETW", 1);
            GamePrefs.gold += 1;

        }



    }
    public void ShareToGplus(string linkParameter)
    {
        appStoreLink = "https://plus.google.com/share?url=https://play.google.com/store/apps/details?id=com.cyreren.fallencity";


        string textMessage = "Check out this cool game!!";
        Application.OpenURL(appStoreLink);


        // Same once-only rule as ShareToTW, keyed by SHAREGPLUS.
        if (!PlayerPrefs.HasKey("SHAREGPLUS"))
        {
             GamePrefs.gold += 1;
            PlayerPrefs.SetInt("SHAREGPLUS", 1);
           
        }
    }


    /// <summary>
    /// Pays one gold and stores -3, the value OnEnable tests to disable the rate button, before
    /// opening the store page; later calls only open the page.
    /// </summary>
    public void _rateUs()
    {
        if (PlayerPrefs.GetInt("brojPokretanjaRate") != -3)
        {
            GamePrefs.gold += 1;
            PlayerPrefs.SetInt("brojPokretanjaRate", -3);
            PlayerPrefs.Save();
        }

        Application.OpenURL("market://details?id=com.cyreren.fallencity");



    }
}
