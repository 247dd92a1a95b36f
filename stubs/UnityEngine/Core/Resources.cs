// Stand-in for the Unity engine: Resources.Load (CSV text assets from the Resources folder, prefabs the host registered)
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Returns a host-registered object first, else a TextAsset read from path plus .csv under
    /// RESOURCES_DIR; other asset types load as null.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        internal static string Folder
        {
            get
            {
                string e = Environment.GetEnvironmentVariable("RESOURCES_DIR");
                return string.IsNullOrEmpty(e) ? Path.Combine(AppContext.BaseDirectory, "Resources") : e;
            }
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_registered.TryGetValue(path, out var o) && systemTypeInstance.IsInstanceOfType(o)) return o;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string f = Path.Combine(Folder, path + ".csv");
            return File.Exists(f) ? new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) } : null;
        }
    }
}
