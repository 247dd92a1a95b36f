// Stand-in for the Unity engine: Rect
using System;

namespace UnityEngine
{
    /// <summary>
    /// Corner-and-size rectangle whose Contains counts the min edges as inside and the max edges as
    /// outside, whatever the sign of the size.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        float m_x, m_y, m_w, m_h;
        public Rect(float x, float y, float width, float height) { m_x = x; m_y = y; m_w = width; m_h = height; }
        public float x { get => m_x; set => m_x = value; }
        public float y { get => m_y; set => m_y = value; }
        public float width { get => m_w; set => m_w = value; }
        public float height { get => m_h; set => m_h = value; }
        public Vector2 position { get => new Vector2(m_x, m_y); set { m_x = value.x; m_y = value.y; } }
        public float xMin => Mathf.Min(m_x, m_x + m_w);
        public float yMin => Mathf.Min(m_y, m_y + m_h);
        public float xMax => Mathf.Max(m_x, m_x + m_w);
        public float yMax => Mathf.Max(m_y, m_y + m_h);
        public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public bool Contains(Vector3 p) => Contains((Vector2)p);
    }
}
