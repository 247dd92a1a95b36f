// Stand-in for the Unity engine: UnityWebRequest URL escaping
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+");
    }
}
