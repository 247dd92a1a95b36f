// Stand-in for the Unity engine: MonoBehaviour (script messages, coroutines, Invoke)
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Awake runs once, the first time the object is live and active. Enabling calls OnEnable and
    /// queues Start for the world's next start pass. Coroutines and invokes are kept by World.
    /// Deactivating the object, rather than only disabling the script, stops every coroutine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken, m_started, m_startQueued;
        [NonSerialized] internal List<Coroutine> m_routines = new List<Coroutine>();
        [NonSerialized] internal Messages m_msgs;

        internal Messages Msgs => m_msgs ??= Messages.For(GetType());

        internal override void Activate()
        {
            if (!m_awoken && m_go.IsLiveActive)
            {
                m_awoken = true;
                World.Call(this, Msgs.Awake);
            }
            if (!m_destroyed) base.Activate();
        }
        internal override void Deactivate()
        {
            base.Deactivate();
            if (m_go == null || !m_go.IsLiveActive) StopAllCoroutines();
        }
        internal override void OnLive(bool on)
        {
            if (on)
            {
                World.Call(this, Msgs.OnEnable);
                if (!m_started && !m_startQueued && m_live) { m_startQueued = true; World.QueueStart(this); }
            }
            else World.Call(this, Msgs.OnDisable);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (m_go == null || !m_go.IsLiveActive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            return World.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName, null);
        }
        public void StopCoroutine(string methodName) { foreach (var c in m_routines.ToArray()) if (c.m_method == methodName) World.Stop(c); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in m_routines.ToArray()) if (c.m_routine == routine) World.Stop(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_owner == this) World.Stop(routine); }
        public void StopAllCoroutines() { foreach (var c in m_routines.ToArray()) World.Stop(c); }

        public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => World.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => World.CancelInvoke(this, methodName);
    }
}
