using UnityEngine;

/// <summary>
/// Bridge to the Android ads and analytics plug-in on the "Ads" object. Calls go to the current
/// activity; the plug-in reports its state by sending netState, rewardVideoState and videoWatched
/// to this object.
/// </summary>
public class androidCall : MonoBehaviour
{
    // The device is online; a rewarded video is ready to be shown.
    public static bool imaNet;
    public static bool imaRewardVideo;
    // The video being shown: the place it was asked for, and whether it counts.
    string videoPlace;
    bool videoCounts;

    static void CallActivity(string method, params object[] args)
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call(method, args);
    }

    public static void callAdvertismentString(string adPlace)
    {
        CallActivity("callAdvertismentString", adPlace);
    }

    /// <summary>
    /// Sends an analytics event: "Name!!key***value!!key***value".
    /// </summary>
    public static void flurryMap(string eventData)
    {
        CallActivity("flurryMap", eventData);
    }

    /// <summary>
    /// Asks the plug-in to show the ready rewarded video (broji: it counts toward the video
    /// reward); the video is used up until the plug-in reports another one.
    /// </summary>
    public void showVideoForBroji(bool broji, string place)
    {
        // Only a ready video is shown, so only then is its end paid for (videoWatched).
        videoPlace = imaRewardVideo ? place : null;
        videoCounts = broji;
        imaRewardVideo = false;
        CallActivity("showVideoForBroji", broji, place);
    }

    /// <summary>
    /// Plug-in message: the shown video was watched to the end. "main" gives the menu's video
    /// reward, "afterlevel" the results' video cash (shown as "+ N"). A counted video lowers the
    /// "videoreward" count; at zero it pays 2 gold and starts again at 5.
    /// </summary>
    public void videoWatched(string place)
    {
        if (place != videoPlace) return;
        videoPlace = null;
        if (videoCounts)
        {
            int left = PlayerPrefs.GetInt("videoreward", 5) - 1;
            if (left <= 0)
            {
                GamePrefs.gold += 2;
                left = 5;
            }
            PlayerPrefs.SetInt("videoreward", left);
        }
        if (place == "main")
        {
            GameObject.Find("Canvas").GetComponent<levelHolder>().rewardForVideo();
        }
        if (place == "afterlevel")
        {
            GamePrefs.money += Statistics.videoRewardMoney;
            FindObjectOfType<Statistics>().videorewardplus.SetActive(true);
        }
        GamePrefs.savePrefs();
    }

    // Plug-in messages: "1" is true, anything else false.
    public void netState(string state)
    {
        imaNet = state == "1";
    }

    public void rewardVideoState(string state)
    {
        imaRewardVideo = state == "1";
    }
}
