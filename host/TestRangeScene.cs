// Builds the TestRangeScene scene's objects as the engine would load them.
using UnityEngine;

namespace Host
{
    public static class TestRangeScene
    {
        public static void Build()
        {
        }
    }
}
