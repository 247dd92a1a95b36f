// The _GamePrefs prefab: GamePrefs, GameSettings, ScreenManager and the quests screen, as the scripts find them on it.
using UnityEngine;

namespace Host
{
    public static class GamePrefsPrefab
    {
        public static GameObject Create()
        {
            return SceneKit.Template("_GamePrefs", typeof(GamePrefs), typeof(GameSettings), typeof(ScreenManager), typeof(SmokeTest.MainGui));
        }
    }
}
