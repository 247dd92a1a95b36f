// Stand-in for the Unity engine: Instantiate (clones a hierarchy, copies fields, points inner references at the clones)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var clone = CloneTree(src, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            clone.name = src.name + "(Clone)";
            var ct = clone.m_transform;
            if (parent == null)
            {
                clone.m_scene = World.SceneForNewObjects();
                if (pos == null && src.m_transform.m_parent != null) { ct.position = src.m_transform.position; ct.rotation = src.m_transform.rotation; }
            }
            else if (pos == null && worldStays)
            {
                Vector3 wp = src.m_transform.position; Quaternion wr = src.m_transform.rotation;
                ct.SetParentRaw(parent); ct.position = wp; ct.rotation = wr;
            }
            else ct.SetParentRaw(parent);
            if (pos != null) { ct.position = pos.Value; ct.rotation = rot.Value; }
            World.Refresh(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name, 0, src.m_transform is RectTransform);
            map[src] = dst;
            dst.m_activeSelf = src.m_activeSelf; dst.tag = src.tag; dst.layer = src.layer;
            dst.m_clips = new List<AnimationClip>(src.m_clips);
            foreach (var c in src.m_comps)
            {
                if (c.m_destroyed) continue;
                Component d = c is Transform ? dst.m_transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) dst.AddRaw(d);
                map[c] = d; pairs.Add((c, d));
            }
            foreach (var ch in src.m_transform.m_children)
            {
                var cc = CloneTree(ch.m_go, map, pairs);
                cc.m_transform.SetParentRaw(dst.m_transform);
            }
            return dst;
        }

        static List<FieldInfo> FieldsOf(Type t)
        {
            if (s_fields.TryGetValue(t, out var l)) return l;
            l = new List<FieldInfo>();
            for (var k = t; k != null && k != typeof(Object) && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(Fields))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsLiteral) l.Add(f);
            return s_fields[t] = l;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in FieldsOf(src.GetType())) f.SetValue(dst, Convert(f.GetValue(src), map, depth));
        }

        static object Convert(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case string _: return v;
                case UnityEventBase ev: return ev.CloneWith(map);
                case Delegate d: return d.Target is Object dt && map.TryGetValue(dt, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d;
                case Array a:
                {
                    var r = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsPrimitive) for (int i = 0; i < r.Length; i++) r.SetValue(Convert(a.GetValue(i), map, depth + 1), i);
                    return r;
                }
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(Convert(x, map, depth + 1));
                return l;
            }
            // Nested serializable objects are deep-copied only below depth 8 here; Unity's
            // serializer goes to depth 10.
            if (t.IsDefined(typeof(SerializableAttribute), false) && depth < 8 && !(v is IEnumerable))
            {
                var c = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, c, map, depth + 1);
                return c;
            }
            return v;
        }
    }
}
