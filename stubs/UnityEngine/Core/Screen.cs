// Stand-in for the Unity engine: Screen and Cursor (fixed 1280x720 screen)
namespace UnityEngine
{
    public enum CursorLockMode { None, Locked }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
