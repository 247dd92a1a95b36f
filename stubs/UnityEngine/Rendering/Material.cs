// Stand-in for the Unity engine: Material and Shader (a name only)

namespace UnityEngine
{
    public sealed class Shader : Object { }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
    }
}
