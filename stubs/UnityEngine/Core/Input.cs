// Stand-in for the Unity engine: Input (keys and buttons the host presses are down for one frame)
using System;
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
        static string Key(string name)
        {
            name = name.Trim();
            if (name.Length == 1 && char.IsDigit(name[0])) return Key(KeyCode.Alpha0 + (name[0] - '0'));
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? Key(k) : "key:" + name;
        }

        public static bool GetKey(KeyCode key) => s_down.Contains(Key(key));
        public static bool GetKey(string name) => s_down.Contains(Key(name));
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(Key(key));
        public static bool GetKeyDown(string name) => s_down.Contains(Key(name));
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(Key(key));
        public static bool GetKeyUp(string name) => s_up.Contains(Key(name));
        public static bool GetButton(string buttonName) => s_down.Contains("button:" + buttonName);
        public static bool GetButtonDown(string buttonName) => s_down.Contains("button:" + buttonName);
        public static bool GetButtonUp(string buttonName) => s_up.Contains("button:" + buttonName);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;
        public static Vector3 mousePosition => new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
    }
}
