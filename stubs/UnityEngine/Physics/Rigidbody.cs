// Stand-in for the Unity engine: Rigidbody (keeps values)
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }
}
