// Stand-in for the Unity engine: AudioSource (knows its clip and whether it plays; no sound)
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_playing;
        [NonSerialized] float m_start;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }

        static float Now => Time.realtimeSinceStartup;
        public bool isPlaying
        {
            get
            {
                if (!m_live || !m_playing || clip == null) return false;
                return loop || Now < m_start + clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
            }
        }
        public void Play() => PlayDelayed(0f);
        public void PlayDelayed(float delay)
        {
            if (!m_live) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            m_playing = clip != null; m_start = Now + delay;
        }
        public void Stop() => m_playing = false;
        /// <summary>
        /// This stub always plays on enable; Unity does so only when playOnAwake is set.
        /// </summary>
        internal override void OnLive(bool on) { if (on && clip != null) Play(); if (!on) Stop(); }
    }
}
