// Stand-in for the Unity engine: Component (the parts attached to a GameObject)
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_go;

        public GameObject gameObject => m_go;
        public Transform transform => m_go?.m_transform;
        internal override string GetName() => m_go != null ? m_go.name : m_name;
        internal override void SetName(string v) { if (m_go != null) m_go.name = v; else m_name = v; }

        internal virtual void Activate() { }
        internal virtual void Deactivate() { }

        public T GetComponent<T>() => m_go.GetComponent<T>();
        public Component GetComponent(string type) => m_go.GetComponent(type);
        public T[] GetComponents<T>() => m_go.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => m_go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>(false);
        public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();
    }
}
