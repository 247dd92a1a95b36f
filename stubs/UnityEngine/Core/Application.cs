// Stand-in for the Unity engine: Application (Android platform, URLs only logged)
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string msg, string trace, LogType type) => logMessageReceived?.Invoke(msg, trace, type);

        static string s_data;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isMobilePlatform => true;
        public static bool isEditor => false;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath
        {
            get
            {
                if (s_data == null) { s_data = Path.Combine(Path.GetTempPath(), "unity-persistent-" + Environment.ProcessId); Directory.CreateDirectory(s_data); }
                return s_data;
            }
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }
}
