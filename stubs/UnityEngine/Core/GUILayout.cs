// Stand-in for the Unity engine: GUILayout and Gizmos (immediate-mode drawing; nothing is drawn)
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Space(float pixels) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
