// Stand-in for the Unity engine: Rigidbody (keeps values; forces change the kept velocity only)
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = Mathf.Max(mass, 1e-4f);
            velocity += mode switch
            {
                ForceMode.Impulse => force / m,
                ForceMode.VelocityChange => force,
                ForceMode.Acceleration => force * Time.fixedDeltaTime,
                _ => force * Time.fixedDeltaTime / m,
            };
        }
    }
}
