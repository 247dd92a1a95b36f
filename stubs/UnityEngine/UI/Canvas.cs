// Stand-in for the Unity engine: Canvas (a switch for drawing its UI; nothing is drawn)
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour { }
}
