// Stand-in for the Unity engine: Renderer, MeshRenderer, SkinnedMeshRenderer (keep materials and enabled; draw nothing)
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        [NonSerialized] bool m_instanced;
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
        public Material material { get { Instance(); return sharedMaterial; } set { sharedMaterial = value; m_instanced = true; } }
        public Material[] materials { get { Instance(); return sharedMaterials; } set { sharedMaterials = value; m_instanced = true; } }
        void Instance()
        {
            if (m_instanced) return;
            m_instanced = true;
            for (int i = 0; i < m_materials.Length; i++)
                if (m_materials[i] != null) m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
}
