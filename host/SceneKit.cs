// Small helpers the scene builders share: plain objects, UI widgets, templates and blank placeholder art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class SceneKit
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static GameObject Obj(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        public static GameObject UI(string name, Transform parent, params Type[] components)
        {
            var go = Obj(name, parent, typeof(RectTransform));
            foreach (var c in components) go.AddComponent(c);
            return go;
        }

        public static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

        public static Text Text(string name, Transform parent, string text = "")
        {
            var t = UI(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image Image(string name, Transform parent, Sprite sprite = null)
        {
            var i = UI(name, parent).AddComponent<Image>();
            i.sprite = sprite;
            return i;
        }

        /// A button with the listeners the inspector would bind, in order.
        public static Button Button(string name, Transform parent, string label = null, params UnityAction[] onClick)
        {
            var go = UI(name, parent);
            go.AddComponent<Image>();
            var b = go.AddComponent<Button>();
            if (label != null) Text("Text", go.transform, label);
            foreach (var a in onClick) if (a != null) b.onClick.AddListener(a);
            return b;
        }

        public static Slider Slider(string name, Transform parent, float min = 0, float max = 1, float value = 0)
        {
            var s = UI(name, parent).AddComponent<Slider>();
            s.minValue = min; s.maxValue = max; s.value = value;
            return s;
        }

        public static Toggle Toggle(string name, Transform parent, bool on = false)
        {
            var t = UI(name, parent).AddComponent<Toggle>();
            t.isOn = on;
            return t;
        }

        public static InputField Input(string name, Transform parent, string text = "")
        {
            var f = UI(name, parent).AddComponent<InputField>();
            f.text = text;
            return f;
        }

        /// A prefab: a hierarchy outside every scene, cloned by Instantiate.
        public static GameObject Template(string name, params Type[] components) => EngineHost.CreateTemplate(name, components);

        /// A prefab asset made once and shared by the scenes that use it (made again if a reset dropped it).
        public static GameObject Prefab(string name, Func<GameObject> make) =>
            prefabs.TryGetValue(name, out var p) && p ? p : (prefabs[name] = make());

        /// Missing art: a blank sprite with the name the code expects.
        public static Sprite Sprite(string name)
        {
            var s = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

        public static AudioClip[] Clips(params string[] names) => Array.ConvertAll(names, Clip);
    }
}
