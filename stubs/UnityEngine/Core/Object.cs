// Stand-in for the Unity engine: Object (destroyed objects equal null), Destroy, Instantiate, Find
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Makes a destroyed object compare equal to null and test false, as in the engine, with hash
    /// codes taken from a running counter. Destroy waits for World's destroy pass late in the
    /// frame, while DestroyImmediate acts at once. Instantiate goes through Cloner. The Find
    /// methods walk World's live objects and their components, skipping inactive objects.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] int m_id = ++s_nextId;
        [NonSerialized] internal string m_name = "";
        static int s_nextId;

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_name;
        internal virtual void SetName(string v) => m_name = v ?? "";
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => o is null || o.m_destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && m_destroyed;
        public override int GetHashCode() => m_id;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) World.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) World.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) => SceneManagement.SceneManager.KeepOnLoad(target);

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Instantiate(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent, false, position, rotation);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var o in FindAll(typeof(T))) return (T)o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { var l = new List<T>(); foreach (var o in FindAll(typeof(T))) l.Add((T)o); return l.ToArray(); }
        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in World.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.m_comps.ToArray()) if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
    }
}
