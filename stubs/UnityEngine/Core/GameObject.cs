// Stand-in for the Unity engine: GameObject (components, active state, tag, Find)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only RequireReceiver exists here; Unity also has DontRequireReceiver.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_comps = new List<Component>();
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] internal int m_scene;
        [NonSerialized] internal List<AnimationClip> m_clips = new List<AnimationClip>();
        string m_tag = "Untagged";

        public GameObject(string name) : this(name, (Type[])null) { }
        public GameObject(string name, params Type[] components) : this(name, World.SceneForNewObjects(), false)
        {
            if (components != null) foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, int scene, bool rect)
        {
            m_name = name ?? "";
            m_scene = scene;
            var tr = rect ? new RectTransform() : new Transform();
            tr.m_go = this; m_transform = tr; m_comps.Add(tr);
            World.Register(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, and null turns into Untagged; Unity throws when the tag is
        /// not defined in the tag list.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value ?? "Untagged"; }
        /// <summary>
        /// An undefined tag simply gives false here; Unity reports an error for it.
        /// </summary>
        public bool CompareTag(string t) => m_tag == t;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => !m_destroyed && m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy);
        internal GameObject Root { get { var t = m_transform; while (t.m_parent != null) t = t.m_parent; return t.m_go; } }
        internal bool IsLive => !m_destroyed && Root.m_scene > 0;
        internal bool IsLiveActive => IsLive && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            World.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform)) ReplaceTransform(new RectTransform());
                return m_transform;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            AddRaw(c);
            if (IsLiveActive && !World.Deferred(this)) c.Activate();
            return c;
        }
        internal void AddRaw(Component c) { c.m_go = this; m_comps.Add(c); World.Register(c); }

        internal void ReplaceTransform(Transform nt)
        {
            var old = m_transform;
            nt.m_go = this; nt.CopyLocal(old);
            nt.m_parent = old.m_parent;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = nt;
            nt.m_children.AddRange(old.m_children);
            foreach (var ch in nt.m_children) ch.m_parent = nt;
            m_comps[0] = nt; m_transform = nt; old.m_destroyed = true;
        }

        public T GetComponent<T>() { foreach (var c in m_comps) if (!c.m_destroyed && c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (var c in m_comps) if (!c.m_destroyed && c.GetType().Name == type) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in m_comps) if (!c.m_destroyed && c is T t) l.Add(t); return l.ToArray(); }

        internal void Walk(bool includeInactive, Action<GameObject> f)
        {
            if (!includeInactive && !activeInHierarchy) return;
            f(this);
            foreach (var ch in m_transform.m_children.ToArray()) ch.m_go.Walk(includeInactive, f);
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Walk(includeInactive, g => l.AddRange(g.GetComponents<T>())); return l.ToArray(); }
        public T GetComponentInParent<T>() { for (var t = m_transform; t != null; t = t.m_parent) { var c = t.m_go.GetComponent<T>(); if (c != null) return c; } return default; }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in m_comps.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) any |= World.CallMethod(mb, methodName, value == null ? null : new[] { value }, false);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.TrimStart('/').Split('/');
            foreach (var go in World.LiveObjects())
            {
                if (go.m_name != parts[0] || !go.activeInHierarchy) continue;
                if (name.StartsWith("/") && go.m_transform.m_parent != null) continue;
                if (parts.Length == 1) return go;
                var t = go.m_transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
