// Stand-in for the Unity engine: Renderer, MeshRenderer, SkinnedMeshRenderer (keep materials and enabled; draw nothing)

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        public bool enabled { get; set; } = true;

        public bool isVisible
        {
            get
            {
                if (!enabled || !gameObject.IsLiveActive) return false;
                var cam = Camera.main;
                if (cam == null) return false;
                Vector3 v = cam.WorldToViewportPoint(transform.position);
                return v.z > cam.nearClipPlane && v.z < cam.farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
            }
        }
        public Material sharedMaterial
        {
            get => m_materials.Length > 0 ? m_materials[0] : null;
            set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
        }
        public Material[] sharedMaterials { get => (Material[])m_materials.Clone(); set => m_materials = (Material[])(value ?? new Material[0]).Clone(); }
        /// <summary>
        /// Returns the shared material, so a change reaches every renderer using it; Unity makes a
        /// copy for this renderer on first read.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
}
