// Stand-in for the Unity engine: Light (keeps its settings)
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
