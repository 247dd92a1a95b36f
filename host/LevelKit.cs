// Parts the level scenes share: the walker's waypoints, the wave manager with its spawners, the test launcher.
using UnityEngine;

namespace Host
{
    public static class LevelKit
    {
        /// "WayPoints": the path PointWalker walks and WaveManager gives a WaypointGroup, one point a wave.
        public static Transform WayPoints(params Vector3[] points)
        {
            var way = SceneKit.Obj("WayPoints", null).transform;
            for (int i = 0; i < points.Length; i++) SceneKit.Obj("Point" + i, way).transform.position = points[i];
            return way;
        }

        /// The wave manager: waves[w] holds `spawners` spawners placed at offset(w, j) from the wave's waypoint;
        /// spawner levelSpawner is a level spawner (its counts come from the row's last pair).
        public static WaveManager Waves(Transform parent, Transform way, int spawners, System.Func<int, int, Vector3> offset, int levelSpawner)
        {
            var wm = SceneKit.Obj("WaveManager", parent, typeof(WaveManager), typeof(droneMissionControl)).GetComponent<WaveManager>();
            wm.GetComponent<droneMissionControl>().killedZombies = 7;
            wm.GetComponent<droneMissionControl>().friends = new GameObject[0];
            wm.waves = new MultiDimensionalInt[way.childCount];
            for (int w = 0; w < wm.waves.Length; w++)
            {
                var wave = wm.waves[w] = new MultiDimensionalInt
                {
                    NpcCounts = new int[spawners], NpcLoads = new int[spawners], SpawnerLevel = new int[spawners]
                };
                for (int j = 0; j < spawners; j++)
                {
                    var s = SceneKit.Obj("Spawner" + w + "_" + j, wm.transform, typeof(NpcSpawner)).GetComponent<NpcSpawner>();
                    s.transform.position = way.GetChild(w).position + offset(w, j);
                    s.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                    wave.NpcSpawners.Add(s);
                    if (j == levelSpawner) wave.SpawnerLevel[j] = 1;
                }
            }
            return wm;
        }

        /// A level opened on its own (no "_GamePrefs" yet, as when a developer plays the scene) is the test
        /// level: testrun, made first so its Awake hides the level before the level's scripts wake.
        public static void TestLauncher(testrun.LevelTest test, System.Func<GameObject> buildLevel)
        {
            testrun launcher = null;
            if (!GameObject.Find("_GamePrefs")) launcher = SceneKit.Obj("TestRun", null, typeof(testrun)).GetComponent<testrun>();
            var level = buildLevel();
            if (launcher == null) return;
            launcher._LevelTest = test;
            launcher.LevelForTest = level;
        }

        /// The intro fly-by camera: it registers with "HUD Control" and goes after its time.
        public static void IntroCam(Transform parent, Vector3 at)
        {
            var cam = SceneKit.Obj("IntroCam", parent, typeof(IntroCam));
            cam.transform.position = at;
            SceneKit.Obj("IntroCamera", cam.transform, typeof(Camera));
        }
    }
}
