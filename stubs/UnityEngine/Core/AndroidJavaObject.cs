// Stand-in for the Unity engine: the Android bridge (writes what was asked to the log), and for the ads
// plug-in behind it, which answers showVideoForBroji as a video watched to the end
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string m_class;
        public AndroidJavaObject(string className, params object[] args)
        {
            m_class = className;
            if (GetType() == typeof(AndroidJavaObject)) Log("new " + className + "(" + Args(args) + ")");
        }
        AndroidJavaObject(string className, bool quiet) { m_class = className; }
        static string Args(object[] a) => a == null ? "" : string.Join(", ", a.Select(x => x is AndroidJavaObject j ? j.m_class : x?.ToString() ?? "null"));
        static void Log(string s) => Debug.Log("Android: " + s);
        static T Result<T>(string what) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(what, true) : default;

        public void Call(string methodName, params object[] args)
        {
            Log(m_class + "." + methodName + "(" + Args(args) + ")");
            // The ads plug-in: a rewarded video is shown at once and reported watched to the game's "Ads" object.
            if (methodName == "showVideoForBroji") GameObject.Find("Ads")?.SendMessage("videoWatched", args[1], SendMessageOptions.RequireReceiver);
        }
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return Result<T>(m_class + "." + methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return Result<T>(m_class + "." + methodName); }
        public T GetStatic<T>(string fieldName) { Log(m_class + "." + fieldName); return Result<T>(m_class + "." + fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
