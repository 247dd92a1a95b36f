// Stand-in for the Unity engine: Input (keys the host presses are down for one frame; axes hold the value the host set)
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        internal static void Press(KeyCode key) => s_pending.Add(key);
        internal static void NextFrame() { s_up = s_down; s_down = s_pending; s_pending = new HashSet<KeyCode>(); }
        internal static void SetAxis(string axisName, float value) => s_axes[axisName] = value;
        internal static void Reset() { s_pending.Clear(); s_down.Clear(); s_up.Clear(); s_axes.Clear(); }

        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
        // The host holds no button.
        public static bool GetButton(string buttonName) => false;
        public static float GetAxis(string axisName) => s_axes.TryGetValue(axisName, out var v) ? v : 0f;
    }
}
