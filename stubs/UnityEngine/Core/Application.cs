// Stand-in for the Unity engine: Application (Android platform, URLs only logged)
namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string msg, string trace, LogType type) => logMessageReceived?.Invoke(msg, trace, type);

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }
}
