// Stand-in for the Unity engine: Debug (log lines to standard output)
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string prefix, string msg, string trace = "")
        {
            Console.Out.WriteLine(prefix + (msg ?? "Null").Replace("\r", "").Replace("\n", "\\n"));
            if (!string.IsNullOrEmpty(trace)) Console.Out.WriteLine("  " + trace);
        }
        static string Str(object o) => o is null ? "Null" : o is Object u && !u ? "null" : o.ToString();

        public static void Log(object message) => Write("", Str(message));
        public static void LogWarning(object message) => Write("Warning: ", Str(message));
        public static void LogError(object message) => Write("Error: ", Str(message));
        public static void LogException(Exception e)
        {
            string at = "";
            if (e.StackTrace != null) foreach (var line in e.StackTrace.Split('\n')) { at = line.Trim(); break; }
            Write("", e.GetType().Name + ": " + e.Message, at);
        }
        /// <summary>
        /// Draws nothing here; Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
    }
}
