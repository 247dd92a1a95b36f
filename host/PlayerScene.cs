// Builds the PlayerScene scene's objects as the engine would load them.
using UnityEngine;

namespace Host
{
    public static class PlayerScene
    {
        public static void Build()
        {
        }
    }
}
