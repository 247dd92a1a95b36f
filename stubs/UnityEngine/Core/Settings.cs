// Stand-in for the Unity engine: QualitySettings, RenderSettings, Handheld
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int s_level = 5;
        public static int GetQualityLevel() => s_level;
        // The engine's six default levels: 0 to 5.
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => s_level = Mathf.Clamp(index, 0, 5);
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Vibrate");
    }
}
