// Builds the IntroScene scene's objects as the engine would load them.
using UnityEngine;

namespace Host
{
    public static class IntroScene
    {
        public static void Build()
        {
        }
    }
}
