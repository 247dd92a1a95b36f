// Stand-in for the Unity engine: ParticleSystem (playing state only)
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [System.NonSerialized] bool m_playing, m_wasLive;
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => m_playing && gameObject.IsLiveActive;
        public bool isStopped => !isPlaying;
        public void Play() => Play(true);
        public void Play(bool withChildren) { m_playing = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.m_playing = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { m_playing = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.m_playing = false; }
        public void Clear() { }
        internal override void Activate() { if (!m_wasLive) { m_wasLive = true; if (playOnAwake) m_playing = true; } }
        internal override void Deactivate() { if (!gameObject.IsLiveActive) m_wasLive = m_playing = false; }
    }
}
