// Stand-in for the Unity engine: ParticleSystem (a component only; nothing is simulated)
namespace UnityEngine
{
    public sealed class ParticleSystem : Component { }
}
