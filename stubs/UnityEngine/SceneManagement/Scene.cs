// Stand-in for the Unity engine: Scene and LoadSceneMode
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_handle;
        internal Scene(int handle) { m_handle = handle; }
        public string name => SceneManager.Info(m_handle)?.name;
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var go in World.LiveObjects()) if (go.m_transform.m_parent == null && go.m_scene == m_handle) l.Add(go);
            return l.ToArray();
        }
    }
}
