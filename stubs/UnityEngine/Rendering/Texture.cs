// Stand-in for the Unity engine: Texture and Texture2D (pixels kept in memory)
using System;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4, ETC_RGB4 = 34 }

    public class Texture : Object
    {
        internal int m_width, m_height;
        public int width => m_width;
        public int height => m_height;
    }

    public sealed class Texture2D : Texture
    {
        Color[] m_pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// Format and mip chain are ignored here; Unity stores both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_width = width; m_height = height;
            m_pixels = new Color[Math.Max(0, width * height)];
        }

        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_width && y < m_height) m_pixels[y * m_width + x] = color; }
        public Color GetPixel(int x, int y) => m_pixels.Length == 0 ? Color.clear : m_pixels[Mathf.Clamp(y, 0, m_height - 1) * m_width + Mathf.Clamp(x, 0, m_width - 1)];
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public bool Resize(int width, int height) { m_width = width; m_height = height; m_pixels = new Color[width * height]; return true; }

        public bool LoadImage(byte[] data)
        {
            // Only the width and height are read from the image header, and every pixel is left
            // clear; Unity decodes the pixels too.
            if (!ImageSize(data, out int w, out int h)) { Resize(8, 8); return false; }
            Resize(w, h);
            return true;
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0 && w < 16384 && h < 16384;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte m = d[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6]; w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + ((d[i + 2] << 8) | d[i + 3]);
                }
            }
            return false;
        }
    }
}
