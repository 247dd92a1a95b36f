// Stand-in for the Unity engine: Animation (legacy player of host-given clips)
using System;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, ITick
    {
        AnimationClip m_clip;
        [NonSerialized] ClipRun m_run;
        public bool playAutomatically { get; set; } = true;
        public AnimationClip clip
        {
            get => m_clip != null ? m_clip : gameObject.m_clips.Count > 0 ? gameObject.m_clips[0] : null;
            set => m_clip = value;
        }
        public bool isPlaying => m_live && m_run != null && !m_run.ended;
        public bool IsPlaying(string name) => isPlaying && m_run.clip.name == name;
        public bool Play() => clip != null && Start(clip);
        public bool Play(string animation)
        {
            var c = ClipRun.Find(gameObject.m_clips, animation) ?? (m_clip != null && m_clip.name == animation ? m_clip : null);
            if (c == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            return Start(c);
        }
        bool Start(AnimationClip c) { m_run = new ClipRun { clip = c }; return true; }
        public bool CrossFade(string animation) => Play(animation);
        public void Stop() => m_run = null;
        internal override void OnLive(bool on) { if (!on) m_run = null; else if (playAutomatically && clip != null) Start(clip); }
        void ITick.Tick() => m_run?.Advance(gameObject, Time.deltaTime);
    }
}
