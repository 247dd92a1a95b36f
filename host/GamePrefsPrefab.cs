// The _GamePrefs prefab: GamePrefs, GameSettings, ScreenManager and the quests screen, as the scripts find them on it.
using UnityEngine;

namespace Host
{
    public static class GamePrefsPrefab
    {
        // Weapon 0 and item 0 are the empty slot. Sprite names double as display names (weaponTest, LevelManger).
        public static readonly string[] WeaponNames = { "None", "Pistol", "Revolver", "SMG", "Shotgun", "Assault rifle", "Carbine",
            "Sniper rifle", "Battle rifle", "Machine pistol", "Minigun", "Heavy shotgun", "LMG", "Marksman rifle", "Burst rifle",
            "Grenade launcher", "Rocket launcher", "Flamethrower" };
        public static readonly string[] ItemNames = { "Empty", "Health", "Armor", "Adrenaline", "Drone", "Grenades", "Mines", "Special ammo" };

        // Upgrade steps of one weapon: fire rate, magazine, military grade, precision; levels 0..3.
        public static weaponData Steps(int w) => new weaponData
        {
            name = WeaponNames[w],
            c2step = new[] { 0.3f, 0.26f, 0.22f, 0.18f },
            c3step = new[] { 10 + 2 * w, 15 + 2 * w, 20 + 2 * w, 25 + 2 * w },
            c4step = new[] { 1f, 1.2f, 1.4f, 1.6f },
            c5step = new[] { 0.5f, 0.6f, 0.7f, 0.8f },
        };

        public static GameObject Create()
        {
            var go = SceneKit.Template("_GamePrefs", typeof(GamePrefs), typeof(GameSettings), typeof(ScreenManager), typeof(SmokeTest.MainGui));
            var gs = go.GetComponent<GameSettings>();
            gs.weponSettings = new weaponData[WeaponNames.Length];
            gs.WeaponSprites = new Sprite[WeaponNames.Length];
            for (int w = 0; w < WeaponNames.Length; w++)
            {
                gs.weponSettings[w] = Steps(w);
                if (w > 0) gs.WeaponSprites[w] = SceneKit.Sprite(WeaponNames[w]);
            }
            gs.InventorySprites = new Sprite[ItemNames.Length];
            for (int i = 0; i < ItemNames.Length; i++) gs.InventorySprites[i] = SceneKit.Sprite(ItemNames[i]);
            gs.unknownZombie = SceneKit.Sprite("unknownzombie");
            gs.AllZombies = ZombiePrefabs.Create();
            var lut = new Texture2D[3];
            for (int i = 0; i < lut.Length; i++) lut[i] = new Texture2D(256, 16) { name = "lut" + (i + 1) };
            go.GetComponent<ScreenManager>().text2d = lut;
            return go;
        }
    }
}
