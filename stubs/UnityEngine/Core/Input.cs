// Stand-in for the Unity engine: Input (keys the host presses are down for one frame)
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> s_pending = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();

        internal static void Press(KeyCode key) => s_pending.Add(key);
        internal static void NextFrame() { s_up = s_down; s_down = s_pending; s_pending = new HashSet<KeyCode>(); }
        internal static void Reset() { s_pending.Clear(); s_down.Clear(); s_up.Clear(); }

        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);
        // The host presses keys only: no button or axis is ever held.
        public static bool GetButton(string buttonName) => false;
        public static float GetAxis(string axisName) => 0f;
    }
}
