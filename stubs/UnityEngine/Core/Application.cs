// Stand-in for the Unity engine: Application (Android platform, URLs only logged)
namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }
}
