/*
 * Signs the player in to Play Games and keeps progress in one saved game. Awake stores the static
 * instance and activates the platform once per process, and Start tries a sign-in that does not
 * prompt the player. Save first writes local progress with GamePrefs.savePrefs, then packs it into
 * a Player, serializes it to JSON in UTF-8, opens the game named by SaveName and commits the bytes
 * with a new description and play time. Load opens and reads a named game, shows the local and
 * cloud values side by side through mesagesys, and its yes and no handlers decide which side is
 * saved back.
 */
using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

/// <summary>
/// Game-services sign-in and cloud save, on "GPGinit". The saved game holds the same progress as
/// getScores's server save (a Player as JSON), named GamePrefs.autosaveName; loading asks which
/// side to keep and restores it with getScores.loadingGame.
/// </summary>
public class CloudSaver : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake; AutoSaveForAll reaches the saver through it without a scene
    /// reference.
    /// </summary>
    public static CloudSaver cloudsaverinstance;

    // Read live, so the picture and text always match the sign-in state of this frame.
    public bool userSignedIn { get { return Social.localUser.authenticated; } }
    /// <summary>
    /// Signed out gives signedOutPicture; signed in gives the user's image, or signedInPicture
    /// while that image is null.
    /// </summary>
    public Texture2D statusPicture { get { return !userSignedIn ? signedOutPicture : Social.localUser.image ?? signedInPicture; } }
    public string statusText { get { return userSignedIn ? "Signed in as " + Social.localUser.userName : "Not signed in"; } }
    // Shown while signed out, and while signed in until the player's picture arrives.
    public Texture2D signedOutPicture;
    public Texture2D signedInPicture;

    /// <summary>
    /// Static, so it outlives scene loads and a later CloudSaver's Awake skips initializing and
    /// activating the platform again.
    /// </summary>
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
        // Toggles: a signed-in player is signed out, anyone else is asked to sign in.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.SignOut();
        }
        else
        {
            // Only failure is handled here; on success nothing is needed because userSignedIn and
            // the status properties are read live.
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
        // Does nothing when no saver exists or nobody is signed in, and passes false so it shows
        // no messages.
        if (cloudsaverinstance && Social.localUser.authenticated)
        {
            cloudsaverinstance.Save(false);
        }
    }

    /// <summary>
    /// Unlike AutoSaveForAll, this reports sign-in problems, failures and success in dialogs.
    /// </summary>
    public void AutoSave()
    {
        Save(true);
    }

    /// <summary>
    /// Loads the same name Save writes to, so it reads back this device's latest save.
    /// </summary>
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
        // Lists at most 5 saved games, with no create or delete option; picking one loads it by
        // its file name.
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
        // Save, Load and BuildSave all use this, falling back to "autosave" when the stored name
        // is null or empty.
        return string.IsNullOrEmpty(GamePrefs.autosaveName) ? "autosave" : GamePrefs.autosaveName;
    }

    /// <summary>
    /// With report false it only returns the state; with true a signed-out player is told to sign
    /// in.
    /// </summary>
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
        // Every failure is logged, and the dialog appears only when report is true.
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
        // Must come before BuildSave, which reads values this call writes to PlayerPrefs.
        GamePrefs.savePrefs();
        Player save = BuildSave();
        byte[] data = Encoding.UTF8.GetBytes(JsonUtility.ToJson(save));
        ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
        // If copies of the game conflict, the one with the longest play time is kept, which is why
        // the played time below is kept current.
        client.OpenWithAutomaticConflictResolution(SaveName(), DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status != SavedGameRequestStatus.Success)
            {
                Failed(report, "Unable to save game", status.ToString());
                return;
            }
            // Captured before the commit so countedPlayTime moves only once the write succeeds; a
            // failed save leaves that time to be counted next time.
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
                // Stored only after a successful commit, so BuildSave reuses this id from then on.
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
        // Load always reports problems, whatever path called it.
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
                // An empty game, such as one just created, shows a message and opens no choice
                // dialog.
                if (data.Length == 0)
                {
                    mesagesys._mesagesys.startmsg(string.Empty, "No save data found", "Close", null);
                    return;
                }
                Player cloud = JsonUtility.FromJson<Player>(Encoding.UTF8.GetString(data));
                string local = "XP: " + GamePrefs.experience + "\nGold: " + GamePrefs.gold + "\nCash: " + GamePrefs.money;
                string remote = "XP: " + cloud.playerXp + "\nGold: " + cloud.playerCoins + "\nCash: " + cloud.playerCash;
                // The local side is dated with the current time, not the time of its last save,
                // while the cloud side shows the date stored in the save.
                mesagesys._mesagesys.resolveSaveConflict(local, DateTime.Now.ToString("g"), remote, cloud.savedate);
                // Either way the cloud then holds the kept progress, saved by this device.
                mesagesys._mesagesys.onYes = () =>
                {
                    // Restores through the getScores found in the scene, then Save(false) writes
                    // the restored progress back to the cloud.
                    getScores restorer = FindObjectOfType<getScores>();
                    restorer.player = cloud;
                    restorer.loadingGame();
                    Save(false);
                };
                // Keeping the local progress saves it over the cloud copy.
                mesagesys._mesagesys.onNo = () => Save(false);
            });
        });
    }

    /// <summary>
    /// The progress getScores saves, read after GamePrefs.savePrefs has written it to PlayerPrefs.
    /// </summary>
    static Player BuildSave()
    {
        Player save = new Player();
        save.playerName = Social.localUser.userName;
        // Numbers are stored as strings, and keys missing from PlayerPrefs give empty strings.
        save.playerCoins = GamePrefs.gold.ToString();
        save.playerCash = GamePrefs.money.ToString();
        save.playerXp = GamePrefs.experience.ToString();
        save.tempInventory = PlayerPrefs.GetString("InventoryList");
        save.star1 = PlayerPrefs.GetString("star1standard");
        save.star2 = PlayerPrefs.GetString("star2standard");
        save.star3 = PlayerPrefs.GetString("star3standard");
        save.star1sniper = PlayerPrefs.GetString("star1sniper");
        save.star2sniper = PlayerPrefs.GetString("star2sniper");
        save.star3sniper = PlayerPrefs.GetString("star3sniper");
        save.star1world4 = PlayerPrefs.GetString("star1World4");
        save.star2world4 = PlayerPrefs.GetString("star2World4");
        save.star3world4 = PlayerPrefs.GetString("star3World4");
        save.ownedWeapons = PlayerPrefs.GetString("OwnedWeapons");
        save.techLevel = GamePrefs.techLevel.ToString();
        save.WeaponUpgrades1 = PlayerPrefs.GetString("WeaponUpgrades1");
        save.WeaponUpgrades2 = PlayerPrefs.GetString("WeaponUpgrades2");
        save.WeaponUpgrades3 = PlayerPrefs.GetString("WeaponUpgrades3");
        save.WeaponUpgrades4 = PlayerPrefs.GetString("WeaponUpgrades4");
        save.WeaponUpgrades5 = PlayerPrefs.GetString("WeaponUpgrades5");
        save.currentWeapon1 = GamePrefs.currentWeapon1.ToString();
        save.currentWeapon2 = GamePrefs.currentWeapon2.ToString();
        save.DaysPlayed = GamePrefs.DaysPlayed.ToString();
        save.LastPlayDay = PlayerPrefs.GetString("LastPlayDay");
        // A slot never unlocked reads as 0 and is stored as "0".
        save.Slot2 = PlayerPrefs.GetInt("Slot2").ToString();
        save.Slot3 = PlayerPrefs.GetInt("Slot3").ToString();
        save.collectedAchivements = PlayerPrefs.GetString("collectedAchivements");
        save.autosavename = SaveName();
        save.tsensitivity = GamePrefs.Tsensitivity.ToString();
        save.adverts = GamePrefs.adverts.ToString();
        save.unlockedGoldOnly = GamePrefs.unlockedGoldOnly.ToString();
        save.unlockedNonGold = GamePrefs.unlockedNonGold.ToString();
        save.goldMultiplyer = GamePrefs.goldMultiplyer.ToString();
        save.moneyMultiplyer = GamePrefs.moneyMultiplyer.ToString();
        save.savedate = DateTime.Now.ToString("g");
        // A stored id is reused; otherwise a new one is drawn, "fakeid" plus a number from 1000 to
        // 9998 (for example fakeid4821), and it stays new on every save until one commits.
        save.fakeudid = PlayerPrefs.HasKey("fakeudid") ? PlayerPrefs.GetString("fakeudid") : "fakeid" + UnityEngine.Random.Range(1000, 9999);
        return save;
    }
}
