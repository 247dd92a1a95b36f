/*
 * Holds game-wide settings and balance formulas in static fields, plus scene references to
 * sprites, zombie prefabs and weapon tables. Start registers the first instance as instanceGS,
 * reads saved preferences and parses three bundled CSV resources into static tables. It then
 * starts three coroutines that download newer copies. A successful download replaces its table and
 * is cached in PlayerPrefs; a failed one falls back to the cached copy or keeps the bundled data.
 * The formula methods combine those tables with the player's progress in GamePrefs and return a
 * fixed fallback when a lookup fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class GameSettings : MonoBehaviour {

    //game controlls
    public enum GameControlls {
        simple = 0,
        joystickMobile = 1,
        joystickPC = 2,
        VirtualReality = 3,
    }

    public static GameControlls _GameControlls;
    public static GameSettings instanceGS;

    public static int graphicsQ;

    public static bool inGameMusic = true;
    public static bool inGameSound = true;
    public static bool inGameComentary = true;

    public static bool debuger = false;

    public static bool ShowUI = true;

    public static bool FlyBy = false;

    public static bool goback = true;
    public static bool questTest = false;

    public Sprite MoneySprite;
    public Sprite GoldSprite;
    public Sprite[] InventorySprites;
    public Sprite[] WeaponSprites;

    public GameObject[] AllZombies;
    public GameObject[] BossPrefabs;
    public static bool isAdult;
    public static bool slot2Unlock;
    public static bool slot3Unlock;


    //ProgresionFormuls
    public static float zombieMultiplier = 1.05f;
    public static float zombieBazniHitpoints = 200f;
    public static float playerExpMultiplier = .3f;

    public static float bazniEXP = 200f;

    public static float techmultiplier = 1.015f;
    public static float indexmultiplier = 0.01f;
    /// <summary>
    /// Rows of the parsed CSV tables, each a column-name-to-value dictionary. They are static so
    /// the formula methods can read them without an instance, and a finished download can replace
    /// them at any time.
    /// </summary>
    public static List<Dictionary<string, object>> initialValuesData;
    public static List<Dictionary<string, object>> missionValues;

    public static List<Dictionary<string, object>> data;
    public static List<Dictionary<string, object>> translation;

    public weaponData[] weponSettings;
    public static bool multiple2 = false;

    /// <summary>
    /// Takes InitialHitPoints from row zombieNum, adds 400, doubles the result when multiple2 is
    /// set and scales it by 1.05 per mission. Example: 100 becomes 500, and at mission 10 that
    /// gives 500 × 1.05^10 ≈ 814. Any failure, such as a missing row or unparsable text, returns
    /// 500. The unscaled base is also written to the static zombieBazniHitpoints.
    /// </summary>
    public static float ZombieHitpoints(float initialHitpoints, int zombieNum)
    {
        try {
            string hitpointsText = initialValuesData[zombieNum]["InitialHitPoints"].ToString();
            initialHitpoints = int.Parse(hitpointsText);

            initialHitpoints += 400;
            if (!multiple2) {
                zombieBazniHitpoints = initialHitpoints;
            } else {
                zombieBazniHitpoints = initialHitpoints * 2;
            }
            float Zombiehitpoints = zombieBazniHitpoints * Mathf.Pow(zombieMultiplier, GamePrefs.currentMission);
            return Zombiehitpoints;
        } catch (System.Exception) {
            return 500;
        }
    }
    public Sprite unknownZombie;
    /// <summary>
    /// Computes 200 × (0.3 × √mission + 1). Example: mission 4 gives 200 × 1.6 = 320.
    /// </summary>
    public static float PlayerExp()
    {
        float calculateEXP = bazniEXP * (playerExpMultiplier * Mathf.Sqrt(GamePrefs.currentMission) + 1f);
        Debug.LogWarning("PlayerExp: " + calculateEXP);
        return calculateEXP;
    }
    /// <summary>
    /// Computes 0.01 × mission² + 1. Example: mission 10 gives 2.0, and mission 0 gives 1.
    /// </summary>
    public static float MoneyMultyplier()
    {
        float moneyGain = indexmultiplier * Mathf.Pow(GamePrefs.currentMission, 2) + 1.0f;
        return moneyGain;
    }

    public string getWname(int wnumber)
    {
        return weponSettings[wnumber].name;
    }

    /// <summary>
    /// Takes base damage from the InitialWeaponDamage column and grows it 1.5% per level in
    /// WeaponUpgrades1. Example: 100 damage at level 10 gives about 116. A failed lookup vibrates
    /// the device and returns 0.
    /// </summary>
    public float c1Stepcalc(int weaponNumber, float temp)
    {
        try {
            string damageText = initialValuesData[weaponNumber]["InitialWeaponDamage"].ToString();
            float baseDamage = int.Parse(damageText);
            float returnV = baseDamage * Mathf.Pow(techmultiplier, GamePrefs.WeaponUpgrades1[weaponNumber]);
            return returnV;
        } catch (System.Exception) {
            Handheld.Vibrate();
            return 0f;
        }

    }
    /// <summary>
    /// Plain table lookup: the weapon's level in the matching GamePrefs upgrade array indexes its
    /// step array in weponSettings. An index past the end of the table or a missing entry returns 0
    /// instead of throwing.
    /// </summary>
    public float c2Stepcalc(int weaponNumber, float temp)
    {
        try {
            Debug.Log("GamePrefs.WeaponUpgrades2 [weaponNumber]" + GamePrefs.WeaponUpgrades2[weaponNumber]);
            float returnV = weponSettings[weaponNumber].c2step[(GamePrefs.WeaponUpgrades2[weaponNumber])];
            return returnV;
        } catch (System.Exception) {
            return 0f;
        }
    }
    public int c3Stepcalc(int weaponNumber, float temp)
    {
        try {
            int returnV = weponSettings[weaponNumber].c3step[(GamePrefs.WeaponUpgrades3[weaponNumber])];
            return returnV;
        } catch (System.Exception) {
            Handheld.Vibrate();
            return 0;
        }
    }

    public float c4Stepcalc(int weaponNumber, float temp)
    {
        try {
            float returnV = weponSettings[weaponNumber].c4step[(GamePrefs.WeaponUpgrades4[weaponNumber])];
            return returnV;
        } catch (System.Exception) {
            Handheld.Vibrate();
            return 0f;
        }
    }
    public float c5Stepcalc(int weaponNumber, float temp)
    {
        try {
            float returnV = weponSettings[weaponNumber].c5step[(GamePrefs.WeaponUpgrades5[weaponNumber])];
            return returnV;
        } catch (System.Exception) {
            Handheld.Vibrate();
            Debug.LogError("...ERROR @ c5stepT");
            return 0f;
        }
    }

    /// <summary>
    /// The frame waits spread the CSV parsing over several frames. The bundled files are parsed
    /// before the downloads start, so the tables are filled even when offline or before a download
    /// arrives.
    /// </summary>
    IEnumerator Start()
    {
        if (!instanceGS) {
            instanceGS = this;
        }

        isAdult = PlayerPrefsX.GetBool("isAdult", false);

        graphicsQ = PlayerPrefs.GetInt("graphicsQq", 1);
        yield return new WaitForEndOfFrame();

        
        TextAsset dataass = (Resources.Load("autolevels") as TextAsset);
        data = csvReader.Read(dataass.text);
        yield return new WaitForEndOfFrame();

        TextAsset dataValues = (Resources.Load("initialvalues") as TextAsset);
        initialValuesData = csvReader.Read(dataValues.text);
        yield return new WaitForEndOfFrame();
        
        TextAsset MissionValues = (Resources.Load("missions") as TextAsset);
        missionValues = csvReader.Read(MissionValues.text);

        // Started by name, the three downloads run side by side, and each replaces its table
        // whenever it finishes.
        StartCoroutine("GetAutoLevels");
        StartCoroutine("GetInitialPoints");
        StartCoroutine("GetMissionValues");
    }

    /// <summary>
    /// On success the raw text is cached under "autolevels", and its first comma-separated field is
    /// stored as "version". On error the cached text is used when present; otherwise the bundled
    /// table from Start stays.
    /// </summary>
    IEnumerator GetAutoLevels()
    {
        yield return new WaitForEndOfFrame();
        WWW w = new WWW("https://gamedata.example/games_1/com.zombie.fallencity/autolevelsV2.csv");
        yield return w;

        if (w.error != null) {
            if (PlayerPrefs.HasKey("autolevels")) {
                data = csvReader.Read(PlayerPrefs.GetString("autolevels"));
            }
        } else {
            PlayerPrefs.SetString("autolevels", w.text);
            data = csvReader.Read(w.text);
            string versionHolder = w.text.Split(',')[0];
            PlayerPrefs.SetString("version", versionHolder);
            Debug.Log("Version " + versionHolder);
        }
        Debug.LogWarning("Autolevels is done? " + w.error);
    }

    /// <summary>
    /// Follows the same pattern as GetAutoLevels, caching under "initialvalues" and storing no
    /// version field.
    /// </summary>
    IEnumerator GetInitialPoints()
    {
        yield return new WaitForEndOfFrame();
        WWW w = new WWW("https://gamedata.example/games_1/com.zombie.fallencity/initialvalues.csv");
        yield return w;

        if (w.error != null) {
            if (PlayerPrefs.HasKey("initialvalues")) {
                initialValuesData = csvReader.Read(PlayerPrefs.GetString("initialvalues"));
            }
        } else {
            PlayerPrefs.SetString("initialvalues", w.text);
            initialValuesData = csvReader.Read(w.text);
        }
        Debug.LogWarning("Initialpoints is done? " + w.error);

    }
    /// <summary>
    /// Follows the same pattern, caching under "missionValues", a key that differs from the
    /// resource name "missions".
    /// </summary>
    IEnumerator GetMissionValues()
    {
        yield return new WaitForEndOfFrame();
        WWW w = new WWW("https://gamedata.example/games_1/com.zombie.fallencity/_missions.csv");
        yield return w;

        if (w.error != null) {
            if (PlayerPrefs.HasKey("missionValues")) {
                missionValues = csvReader.Read(PlayerPrefs.GetString("missionValues"));
            }
        } else {
            PlayerPrefs.SetString("missionValues", w.text);
            missionValues = csvReader.Read(w.text);
        }
        Debug.LogWarning("missionValues is done? " + w.error);
    }

    public int npcCountsPSP(int mission)
    {
        Debug.Log("AAAA");
        return 0;
    }

    public int npclevelspawnCount(int mission)
    {
        Debug.Log("AAAA");
        return 0;
    }
}
