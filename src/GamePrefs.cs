using UnityEngine;

/// <summary>
/// Saved progress and the running game's state, kept in statics on the "_GamePrefs" object. Awake
/// loads everything from PlayerPrefs (first-run defaults when a key is missing); savePrefs writes it
/// back. Stars are kept per world; star1/2/3 hold the current world's.
/// </summary>
public class GamePrefs : MonoBehaviour
{
    public enum GameState
    {
        StandardMission,
        DefendMission,
        SniperMission,
        TimeMission,
        TestWeapon,
        world4,
        MiniGun,
        MainMenu
    }
    public static GameState _gameState = GameState.StandardMission;

    public static int MissionsMax = 60;
    // Highest numbers the scripts index: weapon 17 (testrun), item 7 (special ammo), and the 50
    // achievements they name, counted from 1.
    public static int WeaponsMax = 18;
    public static int ItemsMax = 8;
    public static int AchivementsMax = 51;
    // Levels loop after totalMissions, which is the length of the level list.
    public static int totalMissions;
    public string[] SviLeveli = { "Level 1", "Level 2", "Level 3", "Level 4", "Level 5", "Level 6", "Level 7", "Level 8", "Level 9", "Level 10" };

    public static int currentMission;
    public static int missionProgress;
    public static int _selectedMission;

    public static int gold;
    public static int money;
    public static int experience;
    public static int PlayerLevel = 1;
    public static int techLevel;

    public static int[] InventoryList;
    public static bool[] OwnedWeapons;
    public static int[] WeaponUpgrades1, WeaponUpgrades2, WeaponUpgrades3, WeaponUpgrades4, WeaponUpgrades5;
    public static int currentWeapon1, currentWeapon2, currentWeaponList, currentWeaponToTest;
    public static int inventorySlot1, inventorySlot2, inventorySlot3;

    public static bool[] star1, star2, star3;
    public static bool starTemp1, starTemp2, starTemp3;
    public static int[] collectedAchivements;

    public static float Tsensitivity = 1.5f;
    public static int adverts;
    public static int goldMultiplyer = 1;
    public static int moneyMultiplyer = 1;
    public static int unlockedGoldOnly;
    public static int unlockedNonGold;
    public static int DaysPlayed;
    public static string autosaveName;

    public static bool firstStart = true;
    public static bool tutorialMode;
    public static bool testBed;
    public static int playAgain = -1;
    public static bool lastMissionFailed;
    public static bool cancel;
    public static float EnergyCount = 100f;
    public static bool _UseSpecialAmmo;
    public static bool _autofire;
    public static bool backupWeapon;
    public static bool handgun1, handgun2;

    public static int EnemiesKilledLastMission, headshotsLastMission, MultiKillsLastMission, grenadeKillsLastMission,
        pistolKillsLastMition, fullHealthLastMission, firedBullets;
    public static int headshotsT, enemieskilled, grenadeKills, didntloseAnyHealth;

    void Awake()
    {
        // The one "_GamePrefs" object lives across scene loads; levelHolder finds it by name.
        DontDestroyOnLoad(gameObject);
        totalMissions = SviLeveli.Length;
        int weapons = WeaponsMax;
        int items = ItemsMax;
        GameSettings settings = GetComponent<GameSettings>();
        if (settings)
        {
            weapons = Mathf.Max(weapons, Mathf.Max(Len(settings.weponSettings), Len(settings.WeaponSprites)));
            items = Mathf.Max(items, Len(settings.InventorySprites));
        }
        LoadPrefs(weapons, items);
    }

    // The app going to the background (or being left) keeps what was earned.
    void OnApplicationPause(bool paused)
    {
        if (paused) savePrefs();
    }

    static int Len(System.Array a)
    {
        return a == null ? 0 : a.Length;
    }

    // Grows a loaded array to the size the scripts index; a missing key loads as empty.
    static T[] Fit<T>(T[] a, int size)
    {
        if (a == null) a = new T[0];
        if (a.Length < size) System.Array.Resize(ref a, size);
        return a;
    }

    static void LoadPrefs(int weapons, int items)
    {
        gold = PlayerPrefs.GetInt("gold", 0);
        money = PlayerPrefs.GetInt("money", 0);
        experience = PlayerPrefs.GetInt("experience", 0);
        PlayerLevel = (int)(0.1f * Mathf.Sqrt(experience) + 1);
        techLevel = PlayerPrefs.GetInt("techlevel", 0);

        InventoryList = Fit(PlayerPrefsX.GetIntArray("InventoryList"), items);
        OwnedWeapons = Fit(PlayerPrefsX.GetBoolArray("OwnedWeapons"), weapons);
        WeaponUpgrades1 = Fit(PlayerPrefsX.GetIntArray("WeaponUpgrades1"), weapons);
        WeaponUpgrades2 = Fit(PlayerPrefsX.GetIntArray("WeaponUpgrades2"), weapons);
        WeaponUpgrades3 = Fit(PlayerPrefsX.GetIntArray("WeaponUpgrades3"), weapons);
        WeaponUpgrades4 = Fit(PlayerPrefsX.GetIntArray("WeaponUpgrades4"), weapons);
        WeaponUpgrades5 = Fit(PlayerPrefsX.GetIntArray("WeaponUpgrades5"), weapons);
        collectedAchivements = Fit(PlayerPrefsX.GetIntArray("collectedAchivements"), AchivementsMax);

        // A new player starts with weapon 1 in the primary slot; 0 is the empty slot.
        currentWeapon1 = PlayerPrefs.GetInt("currentWeapon1", 1);
        currentWeapon2 = PlayerPrefs.GetInt("currentWeapon2", 0);
        if (!PlayerPrefs.HasKey("OwnedWeapons")) OwnedWeapons[currentWeapon1] = true;
        currentWeaponList = PlayerPrefs.GetInt("weaponList", currentWeapon1);
        inventorySlot1 = PlayerPrefs.GetInt("inventorySlot1", 0);
        inventorySlot2 = PlayerPrefs.GetInt("inventorySlot2", 0);
        inventorySlot3 = PlayerPrefs.GetInt("inventorySlot3", 0);
        GameSettings.slot2Unlock = PlayerPrefs.GetInt("Slot2", 0) > 0;
        GameSettings.slot3Unlock = PlayerPrefs.GetInt("Slot3", 0) > 0;

        Tsensitivity = PlayerPrefs.GetFloat("Tsensitivity", 1.5f);
        adverts = PlayerPrefs.GetInt("adverts", 0);
        goldMultiplyer = PlayerPrefs.GetInt("goldMultiplyer", 1);
        moneyMultiplyer = PlayerPrefs.GetInt("moneyMultiplyer", 1);
        unlockedGoldOnly = PlayerPrefs.GetInt("unlockedGoldOnly", 0);
        unlockedNonGold = PlayerPrefs.GetInt("unlockedNonGold", 0);
        autosaveName = PlayerPrefs.GetString("autosaveName", "autosave");
        tutorialMode = PlayerPrefs.GetInt("speedStart", 0) != 1;

        headshotsT = PlayerPrefs.GetInt("headshotsT", 0);
        enemieskilled = PlayerPrefs.GetInt("enemieskilled", 0);
        grenadeKills = PlayerPrefs.GetInt("grenadeKills", 0);
        didntloseAnyHealth = PlayerPrefs.GetInt("didntloseAnyHealth", 0);

        // A new calendar day since the last start counts one more day played.
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        DaysPlayed = PlayerPrefs.GetInt("DaysPlayed", 0);
        if (PlayerPrefs.GetString("LastPlayDay", string.Empty) != today)
        {
            DaysPlayed++;
            PlayerPrefs.SetString("LastPlayDay", today);
        }
        PlayerPrefs.SetInt("brojPokretanjaNov", PlayerPrefs.GetInt("brojPokretanjaNov", 0) + 1);

        foreach (string world in new string[] { "standard", "sniper", "World4" })
        {
            if (!PlayerPrefs.HasKey("star1" + world))
            {
                PlayerPrefsX.SetBoolArray("star1" + world, new bool[MissionsMax]);
                PlayerPrefsX.SetBoolArray("star2" + world, new bool[MissionsMax]);
                PlayerPrefsX.SetBoolArray("star3" + world, new bool[MissionsMax]);
            }
        }
        missionProgress = getMissionProgress();
        currentMission = Mathf.Clamp(PlayerPrefs.GetInt("currentMission", missionProgress), 0, missionProgress);
        _selectedMission = Mathf.Clamp(PlayerPrefs.GetInt("_selectedMission", currentMission), 0, missionProgress);
        savePrefs();
    }

    public static void savePrefs()
    {
        // Nothing loaded yet: keep what is saved.
        if (OwnedWeapons == null) return;
        PlayerPrefs.SetInt("gold", gold);
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("experience", experience);
        PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
        PlayerPrefs.SetInt("techlevel", techLevel);

        PlayerPrefsX.SetIntArray("InventoryList", InventoryList);
        PlayerPrefsX.SetBoolArray("OwnedWeapons", OwnedWeapons);
        PlayerPrefsX.SetIntArray("WeaponUpgrades1", WeaponUpgrades1);
        PlayerPrefsX.SetIntArray("WeaponUpgrades2", WeaponUpgrades2);
        PlayerPrefsX.SetIntArray("WeaponUpgrades3", WeaponUpgrades3);
        PlayerPrefsX.SetIntArray("WeaponUpgrades4", WeaponUpgrades4);
        PlayerPrefsX.SetIntArray("WeaponUpgrades5", WeaponUpgrades5);
        PlayerPrefsX.SetIntArray("collectedAchivements", collectedAchivements);

        PlayerPrefs.SetInt("currentWeapon1", currentWeapon1);
        PlayerPrefs.SetInt("currentWeapon2", currentWeapon2);
        PlayerPrefs.SetInt("weaponList", currentWeaponList);
        PlayerPrefs.SetInt("inventorySlot1", inventorySlot1);
        PlayerPrefs.SetInt("inventorySlot2", inventorySlot2);
        PlayerPrefs.SetInt("inventorySlot3", inventorySlot3);
        PlayerPrefs.SetInt("currentMission", currentMission);
        PlayerPrefs.SetInt("_selectedMission", _selectedMission);
        // A slot bought in this session or saved before stays unlocked in both places.
        GameSettings.slot2Unlock |= PlayerPrefs.GetInt("Slot2", 0) > 0;
        GameSettings.slot3Unlock |= PlayerPrefs.GetInt("Slot3", 0) > 0;
        PlayerPrefs.SetInt("Slot2", GameSettings.slot2Unlock ? 1 : 0);
        PlayerPrefs.SetInt("Slot3", GameSettings.slot3Unlock ? 1 : 0);

        PlayerPrefs.SetFloat("Tsensitivity", Tsensitivity);
        PlayerPrefs.SetInt("adverts", adverts);
        PlayerPrefs.SetInt("goldMultiplyer", goldMultiplyer);
        PlayerPrefs.SetInt("moneyMultiplyer", moneyMultiplyer);
        PlayerPrefs.SetInt("unlockedGoldOnly", unlockedGoldOnly);
        PlayerPrefs.SetInt("unlockedNonGold", unlockedNonGold);
        PlayerPrefs.SetString("autosaveName", autosaveName);
        // The weapon-buy tutorial ends once weapon 2 is owned.
        if (OwnedWeapons.Length > 2 && OwnedWeapons[2]) tutorialMode = false;
        PlayerPrefs.SetInt("speedStart", tutorialMode ? 0 : 1);

        PlayerPrefs.SetInt("headshotsT", headshotsT);
        PlayerPrefs.SetInt("enemieskilled", enemieskilled);
        PlayerPrefs.SetInt("grenadeKills", grenadeKills);
        PlayerPrefs.SetInt("didntloseAnyHealth", didntloseAnyHealth);
        PlayerPrefs.SetInt("DaysPlayed", DaysPlayed);
        PlayerPrefs.Save();
    }

    // Star keys of the current world: sniper and world4 have their own, every other state uses
    // the standard world's.
    static string StarWorld()
    {
        switch (_gameState)
        {
            case GameState.SniperMission:
                return "sniper";
            case GameState.world4:
                return "World4";
            default:
                return "standard";
        }
    }

    public static void LoadSavedStars()
    {
        string world = StarWorld();
        star1 = Fit(PlayerPrefsX.GetBoolArray("star1" + world), MissionsMax);
        star2 = Fit(PlayerPrefsX.GetBoolArray("star2" + world), MissionsMax);
        star3 = Fit(PlayerPrefsX.GetBoolArray("star3" + world), MissionsMax);
    }

    /// <summary>
    /// Adds the stars earned in a mission of the current world and saves them; a star once held is
    /// never taken away.
    /// </summary>
    public static void SetStars(int mission, bool s1, bool s2, bool s3)
    {
        LoadSavedStars();
        star1[mission] |= s1;
        star2[mission] |= s2;
        star3[mission] |= s3;
        string world = StarWorld();
        PlayerPrefsX.SetBoolArray("star1" + world, star1);
        PlayerPrefsX.SetBoolArray("star2" + world, star2);
        PlayerPrefsX.SetBoolArray("star3" + world, star3);
        PlayerPrefs.Save();
    }

    public static int getStarsCount()
    {
        LoadSavedStars();
        int count = 0;
        for (int i = 0; i < star1.Length; i++) if (star1[i]) count++;
        for (int i = 0; i < star2.Length; i++) if (star2[i]) count++;
        for (int i = 0; i < star3.Length; i++) if (star3[i]) count++;
        return count;
    }

    /// <summary>
    /// The newest open mission of the current world: the number of missions won in a row from the
    /// first (a won mission holds its first star), at most the last mission.
    /// </summary>
    public static int getMissionProgress()
    {
        LoadSavedStars();
        int progress = 0;
        while (progress < MissionsMax - 1 && star1[progress]) progress++;
        return progress;
    }
}
