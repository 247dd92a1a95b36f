// Stand-in for the Unity engine: Animation (legacy player of host-given clips)
using System;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, ITick
    {
        [NonSerialized] ClipRun m_run;
        /// <summary>
        /// Unity returns the component's set default clip; this stub takes the object's first clip.
        /// </summary>
        public AnimationClip clip => gameObject.m_clips.Count > 0 ? gameObject.m_clips[0] : null;
        public bool isPlaying => m_live && m_run != null && !m_run.ended;
        void Start(AnimationClip c) => m_run = new ClipRun { clip = c };
        internal override void OnLive(bool on) { if (!on) m_run = null; else if (clip != null) Start(clip); }
        void ITick.Tick() => m_run?.Advance(gameObject, Time.deltaTime);
    }
}
