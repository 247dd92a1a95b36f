// Stand-in for the Unity engine: Debug (log lines to standard output)
using System;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        internal static void Write(LogType type, string msg, string trace = "")
        {
            msg = (msg ?? "Null").Replace("\r", "").Replace("\n", "\\n");
            string prefix = type == LogType.Warning ? "Warning: " : type == LogType.Error ? "Error: " : "";
            Console.Out.WriteLine(prefix + msg);
            if (!string.IsNullOrEmpty(trace)) Console.Out.WriteLine("  " + trace);
            Application.RaiseLog(msg, trace, type);
        }
        static string Str(object o) => o is null ? "Null" : o is Object u && !u ? "null" : o.ToString();

        public static void Log(object message) => Write(LogType.Log, Str(message));
        public static void LogWarning(object message) => Write(LogType.Warning, Str(message));
        public static void LogError(object message) => Write(LogType.Error, Str(message));
        public static void LogException(Exception e)
        {
            string at = "";
            if (e.StackTrace != null) foreach (var line in e.StackTrace.Split('\n')) { at = line.Trim(); break; }
            Write(LogType.Exception, e.GetType().Name + ": " + e.Message, at);
        }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
    }
}
