// Stand-in for the Unity engine: Material and Shader (keep the values set on them)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; name = source.name; m_props = new Dictionary<string, object>(source.m_props); }
        internal override void AfterAssetClone() => m_props = new Dictionary<string, object>(m_props);

        T Get<T>(string n, T d) => m_props.TryGetValue(n, out var v) && v is T t ? t : d;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string propertyName, Color value) => m_props[propertyName] = value;
        public Color GetColor(string propertyName) => Get(propertyName, Color.white);
        public void SetFloat(string propertyName, float value) => m_props[propertyName] = value;
        public float GetFloat(string propertyName) => Get(propertyName, 0f);
        public void SetTexture(string propertyName, Texture value) => m_props[propertyName] = value;
        public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
        public bool HasProperty(string propertyName) => m_props.ContainsKey(propertyName);
    }
}
