// Registers a builder for every scene the code loads, and the prefabs Resources.Load serves.
using UnityEngine;

namespace Host
{
    public static class Scenes
    {
        public static void RegisterAll()
        {
            EngineHost.RegisterScene("Intro", IntroScene.Build);
            EngineHost.RegisterScene("_MasterLevel", MasterLevelScene.Build);
            EngineHost.RegisterScene("LoadingScene", LoadingScene.Build);
            EngineHost.RegisterScene("CityHuge", CityHugeScene.Build);
            EngineHost.RegisterScene("Player", PlayerScene.Build);
            EngineHost.RegisterScene("TESTRANGE", TestRangeScene.Build);
            EngineHost.RegisterPrefab("_GamePrefs", GamePrefsPrefab.Create());
        }
    }
}
