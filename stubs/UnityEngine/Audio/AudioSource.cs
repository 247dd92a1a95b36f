// Stand-in for the Unity engine: AudioSource (knows its clip and whether it plays; no sound)
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_playing, m_paused;
        [NonSerialized] float m_start, m_oneShotEnd = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }

        static float Now => Time.realtimeSinceStartup;
        public bool isPlaying
        {
            get
            {
                if (!m_live || m_paused) return false;
                if (m_oneShotEnd > Now) return true;
                if (!m_playing || clip == null) return false;
                return loop || Now < m_start + clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
            }
        }
        public void Play() => PlayDelayed(0f);
        public void PlayDelayed(float delay)
        {
            if (!m_live) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            m_playing = clip != null; m_paused = false; m_start = Now + delay;
        }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !m_live) return;
            m_oneShotEnd = Mathf.Max(m_oneShotEnd, Now + clip.length);
        }
        public void Stop() { m_playing = false; m_paused = false; m_oneShotEnd = -1f; }
        public void Pause() => m_paused = true;
        public void UnPause() => m_paused = false;
        internal override void OnLive(bool on) { if (on && playOnAwake && clip != null) Play(); if (!on) Stop(); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
            Debug.Log("PlayClipAtPoint: " + (clip != null ? clip.name : "null") + " at " + position);
    }
}
