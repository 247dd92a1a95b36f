using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

/// <summary>
/// Game-services sign-in and cloud save, on "GPGinit". The saved game holds the same progress as
/// getScores's server save (a Player as JSON), named GamePrefs.autosaveName; loading asks which
/// side to keep and restores it the way getScores does.
/// </summary>
public class CloudSaver : MonoBehaviour
{
    public static CloudSaver cloudsaverinstance;

    // Read live, so the picture and text always match the sign-in state of this frame.
    public bool userSignedIn { get { return Social.localUser.authenticated; } }
    public Texture2D statusPicture { get { return !userSignedIn ? signedOutPicture : Social.localUser.image ?? signedInPicture; } }
    public string statusText { get { return userSignedIn ? "Signed in as " + Social.localUser.userName : "Not signed in"; } }
    // Shown while signed out, and while signed in until the player's picture arrives.
    public Texture2D signedOutPicture;
    public Texture2D signedInPicture;

    static bool activated;
    // Play time already counted into the saved game.
    static float countedPlayTime;

    void Awake()
    {
        cloudsaverinstance = this;
        if (!activated)
        {
            PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build());
            PlayGamesPlatform.Activate();
            activated = true;
        }
    }

    void Start()
    {
        // Silent: signs a returning player back in without asking.
        PlayGamesPlatform.Instance.Authenticate(success => { }, true);
    }

    public void LoginLogout()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.SignOut();
        }
        else
        {
            Social.localUser.Authenticate(success =>
            {
                if (!success)
                {
                    mesagesys._mesagesys.startmsg("Check your connection and try again", "Sign in failed", "Close", null);
                }
            });
        }
    }

    /// <summary>
    /// Saves quietly after local saves, when a player is signed in.
    /// </summary>
    public static void AutoSaveForAll()
    {
        if (cloudsaverinstance && Social.localUser.authenticated)
        {
            cloudsaverinstance.Save(false);
        }
    }

    public void AutoSave()
    {
        Save(true);
    }

    public void AutoSaveLoad()
    {
        Load(SaveName());
    }

    /// <summary>
    /// The service's list of saved games; the one chosen is loaded.
    /// </summary>
    public void showUI()
    {
        if (!SignedIn(true, "Saved games"))
        {
            return;
        }
        PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI("Saved games", 5, false, false, (status, game) =>
        {
            if (status == SelectUIStatus.SavedGameSelected)
            {
                Load(game.Filename);
            }
            else if (status != SelectUIStatus.UserClosedUI)
            {
                mesagesys._mesagesys.startmsg(status.ToString(), "Saved games", "Close", null);
            }
        });
    }

    static string SaveName()
    {
        return string.IsNullOrEmpty(GamePrefs.autosaveName) ? "autosave" : GamePrefs.autosaveName;
    }

    bool SignedIn(bool report, string title)
    {
        if (Social.localUser.authenticated)
        {
            return true;
        }
        if (report)
        {
            mesagesys._mesagesys.startmsg("Sign in to use cloud saves", title, "Close", null);
        }
        return false;
    }

    void Failed(bool report, string title, string error)
    {
        Debug.LogWarning(title + ": " + error);
        if (report)
        {
            mesagesys._mesagesys.startmsg(error, title, "Close", null);
        }
    }

    void Save(bool report)
    {
        if (!SignedIn(report, "Unable to save game"))
        {
            return;
        }
        GamePrefs.savePrefs();
        Player save = BuildSave();
        byte[] data = Encoding.UTF8.GetBytes(JsonUtility.ToJson(save));
        ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
        client.OpenWithAutomaticConflictResolution(SaveName(), DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                Failed(report, "Unable to save game", status.ToString());
                return;
            }
            float now = Time.realtimeSinceStartup;
            SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder()
                .WithUpdatedDescription("Level " + GamePrefs.PlayerLevel + ", saved " + save.savedate)
                .WithUpdatedPlayedTime(game.TotalTimePlayed + TimeSpan.FromSeconds(now - countedPlayTime))
                .Build();
            client.CommitUpdate(game, update, data, (written, saved) =>
            {
                if (written != SavedGameRequestStatus.Success)
                {
                    Failed(report, "Unable to save game", written.ToString());
                    return;
                }
                countedPlayTime = now;
                PlayerPrefs.SetString("fakeudid", save.fakeudid);
                PlayerPrefs.SetString("lastsavedate", save.savedate);
                PlayerPrefs.Save();
                if (report)
                {
                    mesagesys._mesagesys.startmsg(string.Empty, "Game saved", "Ok", null);
                }
            });
        });
    }

    void Load(string name)
    {
        if (!SignedIn(true, "Unable to read saved data"))
        {
            return;
        }
        ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
        client.OpenWithAutomaticConflictResolution(name, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                Failed(true, "Error @ read data", status.ToString());
                return;
            }
            client.ReadBinaryData(game, (read, data) =>
            {
                if (read != SavedGameRequestStatus.Success)
                {
                    Failed(true, "Error @ read data", read.ToString());
                    return;
                }
                if (data.Length == 0)
                {
                    mesagesys._mesagesys.startmsg(string.Empty, "No save data found", "Close", null);
                    return;
                }
                Player cloud = JsonUtility.FromJson<Player>(Encoding.UTF8.GetString(data));
                string local = "XP: " + GamePrefs.experience + "\nGold: " + GamePrefs.gold + "\nCash: " + GamePrefs.money;
                string remote = "XP: " + cloud.playerXp + "\nGold: " + cloud.playerCoins + "\nCash: " + cloud.playerCash;
                mesagesys._mesagesys.resolveSaveConflict(local, DateTime.Now.ToString("g"), remote, cloud.savedate);
                // Either way the cloud then holds the kept progress, saved by this device.
                mesagesys._mesagesys.onYes = () =>
                {
                    Restore(cloud);
                    Save(false);
                };
                mesagesys._mesagesys.onNo = () => Save(false);
            });
        });
    }

    /// <summary>
    /// The progress getScores saves, read after GamePrefs.savePrefs has written it to PlayerPrefs.
    /// </summary>
    static Player BuildSave()
    {
        Player p = new Player();
        p.playerName = Social.localUser.userName;
        p.playerCoins = GamePrefs.gold.ToString();
        p.playerCash = GamePrefs.money.ToString();
        p.playerXp = GamePrefs.experience.ToString();
        p.tempInventory = PlayerPrefs.GetString("InventoryList");
        p.star1 = PlayerPrefs.GetString("star1standard");
        p.star2 = PlayerPrefs.GetString("star2standard");
        p.star3 = PlayerPrefs.GetString("star3standard");
        p.star1sniper = PlayerPrefs.GetString("star1sniper");
        p.star2sniper = PlayerPrefs.GetString("star2sniper");
        p.star3sniper = PlayerPrefs.GetString("star3sniper");
        p.star1world4 = PlayerPrefs.GetString("star1World4");
        p.star2world4 = PlayerPrefs.GetString("star2World4");
        p.star3world4 = PlayerPrefs.GetString("star3World4");
        p.ownedWeapons = PlayerPrefs.GetString("OwnedWeapons");
        p.techLevel = GamePrefs.techLevel.ToString();
        p.WeaponUpgrades1 = PlayerPrefs.GetString("WeaponUpgrades1");
        p.WeaponUpgrades2 = PlayerPrefs.GetString("WeaponUpgrades2");
        p.WeaponUpgrades3 = PlayerPrefs.GetString("WeaponUpgrades3");
        p.WeaponUpgrades4 = PlayerPrefs.GetString("WeaponUpgrades4");
        p.WeaponUpgrades5 = PlayerPrefs.GetString("WeaponUpgrades5");
        p.currentWeapon1 = GamePrefs.currentWeapon1.ToString();
        p.currentWeapon2 = GamePrefs.currentWeapon2.ToString();
        p.DaysPlayed = GamePrefs.DaysPlayed.ToString();
        p.LastPlayDay = PlayerPrefs.GetString("LastPlayDay");
        p.Slot2 = PlayerPrefs.GetInt("Slot2").ToString();
        p.Slot3 = PlayerPrefs.GetInt("Slot3").ToString();
        p.collectedAchivements = PlayerPrefs.GetString("collectedAchivements");
        p.autosavename = SaveName();
        p.tsensitivity = GamePrefs.Tsensitivity.ToString();
        p.adverts = GamePrefs.adverts.ToString();
        p.unlockedGoldOnly = GamePrefs.unlockedGoldOnly.ToString();
        p.unlockedNonGold = GamePrefs.unlockedNonGold.ToString();
        p.goldMultiplyer = GamePrefs.goldMultiplyer.ToString();
        p.moneyMultiplyer = GamePrefs.moneyMultiplyer.ToString();
        p.savedate = DateTime.Now.ToString("g");
        p.fakeudid = PlayerPrefs.HasKey("fakeudid") ? PlayerPrefs.GetString("fakeudid") : "fakeid" + UnityEngine.Random.Range(1000, 9999);
        return p;
    }

    // Stores a saved PlayerPrefs string; an empty one keeps what this device has.
    static bool Put(string key, string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        PlayerPrefs.SetString(key, value);
        return true;
    }

    static int Int(string value, int otherwise)
    {
        int result;
        return int.TryParse(value, out result) ? result : otherwise;
    }

    /// <summary>
    /// getScores.loadingGame's restore: values into GamePrefs, arrays and stars through their
    /// PlayerPrefs keys, then the mission list rebuilt and everything saved.
    /// </summary>
    static void Restore(Player p)
    {
        GamePrefs.gold = Int(p.playerCoins, GamePrefs.gold);
        GamePrefs.money = Int(p.playerCash, GamePrefs.money);
        GamePrefs.experience = Int(p.playerXp, GamePrefs.experience);
        GamePrefs.PlayerLevel = (int)(0.1f * Mathf.Sqrt(GamePrefs.experience) + 1);
        GamePrefs.techLevel = Int(p.techLevel, GamePrefs.techLevel);
        GamePrefs.currentWeapon1 = Int(p.currentWeapon1, GamePrefs.currentWeapon1);
        GamePrefs.currentWeapon2 = Int(p.currentWeapon2, GamePrefs.currentWeapon2);
        if (Put("OwnedWeapons", p.ownedWeapons)) GamePrefs.OwnedWeapons = PlayerPrefsX.GetBoolArray("OwnedWeapons");
        if (Put("InventoryList", p.tempInventory)) GamePrefs.InventoryList = PlayerPrefsX.GetIntArray("InventoryList");
        if (Put("WeaponUpgrades1", p.WeaponUpgrades1)) GamePrefs.WeaponUpgrades1 = PlayerPrefsX.GetIntArray("WeaponUpgrades1");
        if (Put("WeaponUpgrades2", p.WeaponUpgrades2)) GamePrefs.WeaponUpgrades2 = PlayerPrefsX.GetIntArray("WeaponUpgrades2");
        if (Put("WeaponUpgrades3", p.WeaponUpgrades3)) GamePrefs.WeaponUpgrades3 = PlayerPrefsX.GetIntArray("WeaponUpgrades3");
        if (Put("WeaponUpgrades4", p.WeaponUpgrades4)) GamePrefs.WeaponUpgrades4 = PlayerPrefsX.GetIntArray("WeaponUpgrades4");
        if (Put("WeaponUpgrades5", p.WeaponUpgrades5)) GamePrefs.WeaponUpgrades5 = PlayerPrefsX.GetIntArray("WeaponUpgrades5");
        if (Put("collectedAchivements", p.collectedAchivements)) GamePrefs.collectedAchivements = PlayerPrefsX.GetIntArray("collectedAchivements");
        Put("star1standard", p.star1);
        Put("star2standard", p.star2);
        Put("star3standard", p.star3);
        Put("star1sniper", p.star1sniper);
        Put("star2sniper", p.star2sniper);
        Put("star3sniper", p.star3sniper);
        Put("star1World4", p.star1world4);
        Put("star2World4", p.star2world4);
        Put("star3World4", p.star3world4);
        // A bought slot stays unlocked; savePrefs joins these with GameSettings.
        if (p.Slot2 == "1") PlayerPrefs.SetInt("Slot2", 1);
        if (p.Slot3 == "1") PlayerPrefs.SetInt("Slot3", 1);
        float.TryParse(p.tsensitivity, out GamePrefs.Tsensitivity);
        GamePrefs.adverts = Int(p.adverts, GamePrefs.adverts);
        GamePrefs.unlockedGoldOnly = Int(p.unlockedGoldOnly, GamePrefs.unlockedGoldOnly);
        GamePrefs.unlockedNonGold = Int(p.unlockedNonGold, GamePrefs.unlockedNonGold);
        GamePrefs.goldMultiplyer = Int(p.goldMultiplyer, GamePrefs.goldMultiplyer);
        GamePrefs.moneyMultiplyer = Int(p.moneyMultiplyer, GamePrefs.moneyMultiplyer);

        GamePrefs.missionProgress = GamePrefs.getMissionProgress();
        GamePrefs.currentMission = GamePrefs.missionProgress;
        GamePrefs._selectedMission = GamePrefs.missionProgress;
        PlayerPrefs.SetInt("speedStart", 1);
        GamePrefs.tutorialMode = false;
        MenuControl.pause = false;
        GamePrefs.savePrefs();

        GameObject canvas = GameObject.Find("Canvas");
        if (canvas && canvas.GetComponent<levelHolder>())
        {
            canvas.GetComponent<levelHolder>().destroyButtons();
        }
    }
}
