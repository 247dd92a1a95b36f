// Stand-in for the Unity engine: JsonUtility (public fields only, unset strings as "", like the engine)
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static JsonSerializerOptions Options(bool pretty) => new JsonSerializerOptions
        {
            IncludeFields = true, WriteIndented = pretty,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { ti =>
                {
                    for (int i = ti.Properties.Count - 1; i >= 0; i--) if (!(ti.Properties[i].AttributeProvider is FieldInfo)) ti.Properties.RemoveAt(i);
                    // The engine writes an unset string as "".
                    foreach (var p in ti.Properties) if (p.PropertyType == typeof(string)) { var get = p.Get; p.Get = o => get(o) ?? ""; }
                } }
            }
        };
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type) =>
            string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize(json, type, Options(false));
    }
}
