// Stand-in for the Unity engine: GUITexture and FlareLayer (screen overlay and lens flare switches; nothing drawn)
namespace UnityEngine
{
    public sealed class GUITexture : Behaviour
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public sealed class FlareLayer : Behaviour { }
}
