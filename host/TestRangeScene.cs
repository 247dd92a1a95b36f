// Builds the TESTRANGE level: one standing point and one wave of spawners that spawn without limit.
using UnityEngine;

namespace Host
{
    public static class TestRangeScene
    {
        public static void Build() => LevelKit.TestLauncher(testrun.LevelTest.weapontest, BuildLevel);

        static GameObject BuildLevel()
        {
            var way = LevelKit.WayPoints(Vector3.zero);
            var range = SceneKit.Obj("Range", null);
            LevelKit.Waves(range.transform, way, 2, (w, j) => j == 0 ? new Vector3(0, 0, 25) : new Vector3(-2, 0, 35), -1);
            return range;
        }
    }
}
