// Builds the LoadingScene scene's objects as the engine would load them.
using UnityEngine;

namespace Host
{
    public static class LoadingScene
    {
        public static void Build()
        {
        }
    }
}
