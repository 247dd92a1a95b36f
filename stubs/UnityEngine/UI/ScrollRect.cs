// Stand-in for the Unity engine: UI ScrollRect (scroll position kept in 0..1)
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        Vector2 m_Pos = new Vector2(0f, 1f);
        public RectTransform content { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        /// <summary>
        /// Unity's ScrollRect works these out from the content and view bounds; this stub only
        /// stores a clamped number.
        /// </summary>
        public float horizontalNormalizedPosition { get => m_Pos.x; set => m_Pos.x = Mathf.Clamp01(value); }
        public float verticalNormalizedPosition { get => m_Pos.y; set => m_Pos.y = Mathf.Clamp01(value); }
    }
}
