// Stand-in for the Unity engine: Input (keys the host presses are down for one frame)
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<string> s_pending = new HashSet<string>(), s_down = new HashSet<string>(), s_up = new HashSet<string>();

        internal static void Press(string id) => s_pending.Add(id);
        internal static void NextFrame() { s_up = s_down; s_down = s_pending; s_pending = new HashSet<string>(); }
        internal static void Reset() { s_pending.Clear(); s_down.Clear(); s_up.Clear(); }
        internal static string Key(KeyCode k) => "key:" + k;

        public static bool GetKeyUp(KeyCode key) => s_up.Contains(Key(key));
        public static bool GetButton(string buttonName) => s_down.Contains("button:" + buttonName);
        public static float GetAxis(string axisName) => 0f;
    }
}
