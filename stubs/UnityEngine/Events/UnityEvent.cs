// Stand-in for the Unity engine: UnityEvent (listeners are kept, Invoke calls them; a failing listener is logged)
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> m_calls = new List<Delegate>();

        // Added by a script while the game runs (not by the inspector, that is the host's builders): Instantiate does not copy these.
        [NonSerialized] internal List<Delegate> m_runtime = new List<Delegate>();

        internal void Add(Delegate d) { if (d == null) return; m_calls.Add(d); if (World.s_phase != 0 && !World.Building) m_runtime.Add(d); }
        internal void Fire(Action<Delegate> call)
        {
            foreach (var d in m_calls.ToArray())
            {
                try { call(d); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal UnityEventBase CloneWith(Dictionary<Object, Object> map)
        {
            var c = (UnityEventBase)MemberwiseClone();
            c.m_calls = new List<Delegate>();
            c.m_runtime = new List<Delegate>();
            foreach (var d in m_calls)
                if (!m_runtime.Contains(d))
                    c.m_calls.Add(d.Target is Object t && map.TryGetValue(t, out var n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d);
            return c;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void Invoke() => Fire(d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void Invoke(T0 arg0) => Fire(d => ((UnityAction<T0>)d)(arg0));
    }
}
