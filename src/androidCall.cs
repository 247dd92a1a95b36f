using UnityEngine;

/// <summary>
/// Bridge to the Android ads and analytics plug-in on the "Ads" object. Calls go to the current
/// activity; the plug-in reports its state by sending netState and rewardVideoState to this object.
/// </summary>
public class androidCall : MonoBehaviour
{
    // The device is online; a rewarded video is ready to be shown.
    public static bool imaNet;
    public static bool imaRewardVideo;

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
        imaRewardVideo = false;
        CallActivity("showVideoForBroji", broji, place);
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
