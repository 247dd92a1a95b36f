// Stand-in for the Unity engine: RectTransform (the transform of UI objects)
namespace UnityEngine
{
    /// <summary>
    /// Stores anchors, size and pivot with no layout computed from them; anchoredPosition is simply
    /// local x and y.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        Vector2 m_anchorMin = new Vector2(0.5f, 0.5f), m_anchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_sizeDelta = new Vector2(100, 100), m_pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }
        public Vector2 anchorMin { get => m_anchorMin; set => m_anchorMin = value; }
        public Vector2 anchorMax { get => m_anchorMax; set => m_anchorMax = value; }
        public Vector2 sizeDelta { get => m_sizeDelta; set => m_sizeDelta = value; }
        public Vector2 pivot { get => m_pivot; set => m_pivot = value; }
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_localPosition.x, m_localPosition.y);
            set => m_localPosition = new Vector3(value.x, value.y, m_localPosition.z);
        }
    }
}
