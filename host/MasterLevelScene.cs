// Builds the MasterLevelScene scene's objects as the engine would load them.
using UnityEngine;

namespace Host
{
    public static class MasterLevelScene
    {
        public static void Build()
        {
        }
    }
}
