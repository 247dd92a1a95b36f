// Stand-in for the Unity engine: EngineHost, the host program's entry points (the only non-engine names)
//
//   Reset()                                 fresh world: every object, template and registration dropped without
//                                           messages, time 0, timeScale 1, Random seeded with 0, input cleared,
//                                           PlayerPrefs reloaded from PREFS_FILE.
//   RegisterScene(name, build)              builder for SceneManager.LoadScene(name). Objects a builder makes
//                                           get Awake/OnEnable after it returns (inspector fields can be set first).
//   RegisterPrefab(path, template)          what Resources.Load(path) returns.
//   CreateTemplate(name, components)        a GameObject outside every scene (a prefab): no messages, not
//                                           found by Find. Children parented to it become template parts too.
//   LoadFirstScene(name)                    loads a scene at once (Single).
//   Frame() / Run(seconds)                  one frame of FrameStep seconds (default 1/30) / frames for seconds.
//   PressKey(key)                           down during the next frame only (up the frame after).
//   SetAxis(name, value)                    what Input.GetAxis(name) answers from now on (a stick held).
//   AddClip(go, clip, length, endMethod[, rootSpeed])  an animation clip on the object; an Animator/Animation
//                                           playing it calls endMethod on the object's scripts after length
//                                           seconds. The first clip is the default state, played on enable.
//                                           rootSpeed: the clip's root motion (local m/s), the Animator's deltaPosition.
//   PauseApp(paused)                        sends OnApplicationPause(paused).
//   AllObjects / FindAny(name)              live objects, inactive ones included.
// Settings: PREFS_FILE (PlayerPrefs file, default prefs.txt), WWW_BASE_URL (base address that replaces the
// scheme and host of every http(s) request; unset = no network), RESOURCES_DIR.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameStep = 1f / 30f;

        public static void Reset()
        {
            World.Reset();
            SceneManager.s_builders.Clear();
            Resources.s_registered.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build)
        {
            int i = SceneManager.s_builders.FindIndex(b => b.name == name);
            if (i >= 0) SceneManager.s_builders[i] = (name, build); else SceneManager.s_builders.Add((name, build));
        }

        public static void RegisterPrefab(string path, GameObject template) => Resources.s_registered[path] = template;

        public static GameObject CreateTemplate(string name, params Type[] components)
        {
            var go = new GameObject(name, 0, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        public static void LoadFirstScene(string name) => SceneManager.LoadNow(name, LoadSceneMode.Single);

        public static void Frame() => World.Frame(FrameStep);

        public static void Run(float seconds)
        {
            int n = Mathf.Max(1, Mathf.CeilToInt(seconds / FrameStep - 1e-3f));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);

        public static AnimationClip AddClip(GameObject go, string clipName, float length, string endEventMethod, Vector3 rootSpeed = default)
        {
            var clip = new AnimationClip { name = clipName, m_length = length, m_endEvent = endEventMethod, m_rootSpeed = rootSpeed };
            go.m_clips.Add(clip);
            return clip;
        }

        public static void PauseApp(bool paused) => World.PauseApp(paused);

        public static IEnumerable<GameObject> AllObjects => new List<GameObject>(World.LiveObjects());

        public static GameObject FindAny(string name)
        {
            foreach (var go in World.LiveObjects()) if (go.name == name) return go;
            return null;
        }
    }
}
