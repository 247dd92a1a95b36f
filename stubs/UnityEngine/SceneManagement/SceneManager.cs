// Stand-in for the Unity engine: SceneManager (scenes are built by the builders the host registered)
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal sealed class SceneInfo { public int handle; public string name; }
        sealed class Pending { public string name; public LoadSceneMode mode; public AsyncOperation op; public int wait; }

        internal static readonly List<(string name, Action build)> s_builders = new List<(string, Action)>();
        static readonly List<SceneInfo> s_loaded = new List<SceneInfo>();
        static readonly List<Pending> s_pending = new List<Pending>();
        static int s_active, s_next, s_keep;

        static SceneManager() => Reset();
        internal static int ActiveHandle => s_active;
        internal static SceneInfo Info(int h) => s_loaded.Find(s => s.handle == h);

        internal static void Reset()
        {
            s_loaded.Clear(); s_pending.Clear(); s_keep = 0;
            s_active = NewScene("").handle;
        }
        static SceneInfo NewScene(string name)
        {
            var s = new SceneInfo { handle = ++s_next, name = name };
            s_loaded.Add(s);
            return s;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go = go.Root;
            if (go.m_scene == 0) return;
            if (s_keep == 0) s_keep = NewScene("DontDestroyOnLoad").handle;
            go.m_scene = s_keep;
        }

        public static Scene GetActiveScene() => new Scene(s_active);

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => s_pending.Add(new Pending { name = sceneName, mode = mode });
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            s_pending.Add(new Pending { name = sceneName, mode = mode, op = op, wait = 1 });
            return op;
        }

        internal static void ProcessLoads()
        {
            foreach (var p in s_pending.ToArray())
            {
                if (p.wait > 0) { p.wait--; continue; }
                s_pending.Remove(p);
                LoadNow(p.name, p.mode);
                if (p.op != null) p.op.m_done = true;
            }
        }

        internal static void LoadNow(string name, LoadSceneMode mode)
        {
            // Only an exact registered name matches here; Unity also accepts a scene path.
            int index = s_builders.FindIndex(b => b.name == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in new List<GameObject>(World.LiveObjects()))
                    if (!go.m_destroyed && go.m_transform.m_parent == null && go.m_scene != s_keep) World.DestroyNow(go);
                s_loaded.RemoveAll(s => s.handle != s_keep);
                Time.LevelLoaded();
            }
            var scene = NewScene(name);
            if (mode == LoadSceneMode.Single) s_active = scene.handle;
            World.Build(scene.handle, s_builders[index].build);
            foreach (var go in new Scene(scene.handle).GetRootGameObjects()) World.Refresh(go);
        }
    }
}
