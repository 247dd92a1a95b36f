// Stand-in for the Unity engine: Graphic, the base of UI Text/Image/RawImage (keeps colour and material)
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
    }

    public abstract class MaskableGraphic : Graphic { }
}
