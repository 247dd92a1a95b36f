// Builds the CityHugeScene scene's objects as the engine would load them.
using UnityEngine;

namespace Host
{
    public static class CityHugeScene
    {
        public static void Build()
        {
        }
    }
}
