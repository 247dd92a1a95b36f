// Stand-in for the Unity engine: JsonUtility (public fields only, unset strings as "", like the engine)
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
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
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_options);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, s_options);
    }
}
