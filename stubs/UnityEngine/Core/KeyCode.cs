// Stand-in for the Unity engine: KeyCode
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }
}
