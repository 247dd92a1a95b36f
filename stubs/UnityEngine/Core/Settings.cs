// Stand-in for the Unity engine: QualitySettings, RenderSettings, Handheld
namespace UnityEngine
{
    public static class QualitySettings
    {
        static int s_level = 5;
        public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() => s_level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => s_level = Mathf.Clamp(index, 0, names.Length - 1);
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
