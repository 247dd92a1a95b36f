// Stand-in for the Unity engine: Behaviour (components that can be enabled and disabled)
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool m_enabled = true;
        [NonSerialized] internal bool m_live;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_destroyed || m_go == null || !m_go.IsLiveActive || World.Deferred(m_go)) return;
                if (value) Activate(); else Deactivate();
            }
        }

        internal override void Activate()
        {
            if (m_enabled && !m_live && m_go.IsLiveActive) { m_live = true; OnLive(true); }
        }
        internal override void Deactivate()
        {
            if (m_live) { m_live = false; OnLive(false); }
        }
        internal virtual void OnLive(bool on) { }
    }
}
