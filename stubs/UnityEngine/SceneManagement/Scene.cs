// Stand-in for the Unity engine: Scene and LoadSceneMode
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_handle;
        internal Scene(int handle) { m_handle = handle; }
        public int handle => m_handle;
        public string name => SceneManager.Info(m_handle)?.name;
        public int buildIndex => SceneManager.Info(m_handle)?.buildIndex ?? -1;
        public bool isLoaded => SceneManager.Info(m_handle) != null;
        public bool IsValid() => m_handle > 0;
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var go in World.LiveObjects()) if (go.m_transform.m_parent == null && go.m_scene == m_handle) l.Add(go);
            return l.ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.m_handle == b.m_handle;
        public static bool operator !=(Scene a, Scene b) => a.m_handle != b.m_handle;
        public override bool Equals(object o) => o is Scene s && s.m_handle == m_handle;
        public override int GetHashCode() => m_handle;
    }
}
