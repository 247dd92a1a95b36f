// Stand-in for the Unity engine: Camera (settings kept, simple pinhole projection on the screen size)
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool layerCullSpherical { get; set; }
        float[] m_layerCull = new float[32];
        public float[] layerCullDistances { get => (float[])m_layerCull.Clone(); set => m_layerCull = (float[])value.Clone(); }

        public static Camera main
        {
            get
            {
                foreach (var go in World.LiveObjects())
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy) { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }

        float Focal => Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3(Screen.width * 0.5f + l.x * Focal / z, Screen.height * 0.5f + l.y * Focal / z, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }
}
