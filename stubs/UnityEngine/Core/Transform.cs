// Stand-in for the Unity engine: Transform (hierarchy, local and world position/rotation/scale)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores local position, rotation and scale and derives world values by walking up the
    /// parents; lossyScale is the product of the scales along the chain, ignoring rotation.
    /// InverseTransformPoint and a world-preserving SetParent turn a division by zero scale into 0.
    /// Reparenting refuses to make a transform a child of its own descendant, sets a parented
    /// object's scene to 0 and gives an object moved back to the root its old root's scene, then
    /// refreshes the active state of its whole subtree. SetSiblingIndex does nothing on a root
    /// transform.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }
        internal void CopyLocal(Transform o) { m_localPosition = o.m_localPosition; m_localRotation = o.m_localRotation; m_localScale = o.m_localScale; }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = Quaternion.Normalize(value); }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = Quaternion.Normalize(m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value);
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? r : m_parent.TransformPoint(r);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            l = Quaternion.Inverse(m_localRotation) * (l - m_localPosition);
            return new Vector3(Div(l.x, m_localScale.x), Div(l.y, m_localScale.y), Div(l.z, m_localScale.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public void Rotate(Vector3 eulers) => localRotation = m_localRotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle) => localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);

        public Transform parent { get => m_parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot make a transform a child of itself"); return; }
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            World.Refresh(gameObject);
        }
        internal void SetParentRaw(Transform p)
        {
            if (m_parent == p) return;
            int scene = gameObject.Root.m_scene;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            gameObject.m_scene = p == null ? scene : 0;
        }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.m_children) if (c.gameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public void SetSiblingIndex(int i)
        {
            if (m_parent == null) return;
            var l = m_parent.m_children; l.Remove(this); l.Insert(Mathf.Clamp(i, 0, l.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
    }
}
