// Stand-in for the Unity engine: UI Shadow and Outline effects (kept switches)
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Shadow : UIBehaviour { }

    public class Outline : Shadow { }
}
