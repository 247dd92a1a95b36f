// Stand-in for the Unity engine: finds a script's message methods by reflection, as the engine does
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds a message method by name from the script's type up to just below MonoBehaviour; the
    /// first class declaring it wins, its non-generic overload with the fewest parameters is taken,
    /// and each answer, null too, is cached.
    /// </summary>
    internal sealed class Messages
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Messages> s_cache = new Dictionary<Type, Messages>();
        static readonly Dictionary<(Type, string), MethodInfo> s_find = new Dictionary<(Type, string), MethodInfo>();

        internal MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
            OnApplicationPause, OnAnimatorMove, OnAnimatorIK;

        internal static Messages For(Type t)
        {
            if (s_cache.TryGetValue(t, out var m)) return m;
            m = new Messages
            {
                Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"), Update = Find(t, "Update"),
                LateUpdate = Find(t, "LateUpdate"), OnDisable = Find(t, "OnDisable"),
                OnDestroy = Find(t, "OnDestroy"), OnApplicationPause = Find(t, "OnApplicationPause"),
                OnAnimatorMove = Find(t, "OnAnimatorMove"), OnAnimatorIK = Find(t, "OnAnimatorIK"),
            };
            return s_cache[t] = m;
        }

        internal static MethodInfo Find(Type t, string name)
        {
            if (s_find.TryGetValue((t, name), out var found)) return found;
            MethodInfo best = null;
            for (var k = t; k != null && k != typeof(MonoBehaviour) && best == null; k = k.BaseType)
                foreach (var mi in k.GetMethods(All))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && (best == null || mi.GetParameters().Length < best.GetParameters().Length)) best = mi;
            return s_find[(t, name)] = best;
        }
    }
}
