// Stand-in for the Unity engine: Component (the parts attached to a GameObject)
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_go;

        public GameObject gameObject => m_go;
        public Transform transform => m_go?.m_transform;
        public string tag { get => m_go.tag; set => m_go.tag = value; }
        internal override string GetName() => m_go != null ? m_go.name : m_name;
        internal override void SetName(string v) { if (m_go != null) m_go.name = v; else m_name = v; }
        public bool CompareTag(string t) => m_go.CompareTag(t);

        internal virtual void Activate() { }
        internal virtual void Deactivate() { }
        internal virtual void OnRemoved() { }

        public T GetComponent<T>() => m_go.GetComponent<T>();
        public Component GetComponent(Type type) => m_go.GetComponent(type);
        public Component GetComponent(string type) => m_go.GetComponent(type);
        public T[] GetComponents<T>() => m_go.GetComponents<T>();
        public Component[] GetComponents(Type type) => m_go.GetComponents(type);
        public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => m_go.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => m_go.GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) => m_go.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_go.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_go.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();
        public Component GetComponentInParent(Type type) => m_go.GetComponentInParent(type);
        public void SendMessage(string methodName) => m_go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_go.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_go.BroadcastMessage(methodName, parameter, options);
    }
}
