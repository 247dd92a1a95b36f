// Builds the CityHuge level: the walker's path, three waves of spawners ahead of it, the intro camera, the sky,
// the special boss and a patrolling zombie.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class CityHugeScene
    {
        public static void Build() => LevelKit.TestLauncher(testrun.LevelTest.StandardMission, BuildLevel);

        static GameObject BuildLevel()
        {
            var way = LevelKit.WayPoints(new Vector3(0, 0, 0), new Vector3(0, 0, 30), new Vector3(0, 0, 60));
            var level = SceneKit.Obj("Level", null);
            // Spawners 30 m ahead of each waypoint: one on the line of sight (its zombies meet the sights head first),
            // two at the sides, whose zombies stop just beside the sights (body shots). The first wave meets a standing
            // player, the later ones one who walks toward them, so their sides are closer in.
            var wm = LevelKit.Waves(level.transform, way, 3, (w, j) => new Vector3(j == 0 ? 0 : (j == 1 ? 1 : -1) * (w == 0 ? 9 : 6), 0, 30), 2);
            SceneKit.Obj("RandomPoints", level.transform, typeof(randomPointOnNavMesh));
            LevelKit.IntroCam(level.transform, new Vector3(0, 12, -20));
            SceneKit.Obj("SkyDOM", level.transform);

            // Zombies are scene roots: their parts reach the body through transform.root.
            var boss = ZombiePrefabs.Boss(SceneKit.Obj("SpecialBoss", null));
            boss.transform.position = new Vector3(0, 0, 95);
            boss.transform.rotation = Quaternion.Euler(0, 180, 0);
            var marker = boss.AddComponent<Indicator>();
            marker.TargetSprite = MarkerSprite("BossTarget");
            marker.OffScreenSprite = MarkerSprite("BossOffScreen");
            marker.displayOffscreen = true;
            boss.SetActive(false);
            wm.SpecialBoss = boss;

            // A zombie walking its own round (StatePatternEnemy); its brain stays off so the patrol drives the agent.
            var patrol = SceneKit.Obj("PatrolPoints", level.transform).transform;
            var points = new Transform[3];
            var round = new[] { new Vector3(-12, 0, 40), new Vector3(12, 0, 40), new Vector3(0, 0, 58) };
            for (int i = 0; i < 3; i++) (points[i] = SceneKit.Obj("Patrol" + i, patrol).transform).position = round[i];
            var walker = ZombiePrefabs.Build(SceneKit.Obj("PatrolZombie", null), 0, "zombie0");
            walker.transform.position = new Vector3(-12, 0, 75);
            walker.GetComponent<AI>().enabled = false;
            var enemy = walker.AddComponent<StatePatternEnemy>();
            enemy.wayPoints = points;
            enemy.eyes = walker.transform.Find("Head");
            enemy.screamclip = SceneKit.Clips("scream1", "scream2");
            return level;
        }

        static Image MarkerSprite(string name) => SceneKit.Prefab(name, () =>
        {
            var go = SceneKit.Template(name, typeof(RectTransform));
            go.AddComponent<Image>().sprite = SceneKit.Sprite(name);
            return go;
        }).GetComponent<Image>();
    }
}
