// Stand-in for the Unity engine: TextAsset
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_bytes);
    }
}
