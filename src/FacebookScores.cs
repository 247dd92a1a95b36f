/*
 * Saves the player's progress to a remote store and restores it, keyed by an id kept in
 * PlayerPrefs. savescores gathers GamePrefs and PlayerPrefs values into a Player, serializes it to
 * JSON and sends it in a query string. readscore fetches the save back into the shared player
 * field and then calls loadingGame, either directly or after a prompt, to write it into
 * PlayerPrefs and GamePrefs. checkCloud compares the per-install id in the remote save with the
 * local one and, when they differ, lets the player pick the local or the remote copy.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;


/// <summary>
/// Serializable with only public string fields, so JsonUtility writes every field as text, and on
/// reading leaves any field absent from the JSON as null. The field names are the JSON keys, so
/// renaming one stops it matching existing saves.
/// </summary>
[System.Serializable]
public class Player
{
    public string playerName;
    public string star1sniper;
    public string star2sniper;
    public string star3sniper;
    public string star1world4;
    public string star2world4;
    public string star3world4;

    public string playerCoins;
    public string playerCash;
    public string playerXp;
    public string missionProgress;
    public string star1;
    public string star2;
    public string star3;
    public string tempInventory;
    public string currentWeapon1;
    public string currentWeapon2;
    public string ownedWeapons;
    public string techLevel;
    public string WeaponUpgrades1;
    public string WeaponUpgrades2;
    public string WeaponUpgrades3;
    public string WeaponUpgrades4;
    public string WeaponUpgrades5;
    public string DaysPlayed;
    public string LastPlayDay;
    public string Slot2;
    public string Slot3;
    public string collectedAchivements;
    public string autosavename;
    public string tsensitivity;
    public string adverts;
    public string unlockedGoldOnly;
    public string unlockedNonGold;
    public string goldMultiplyer;
    public string moneyMultiplyer;
    public string savedate;
    public string fakeudid;



}
/// <summary>
/// All network work runs as coroutines on this component, so StopAllCoroutines in the entry points
/// also cancels a pending checkCloud, read or save.
/// </summary>
public class getScores : MonoBehaviour
{

    /// <summary>
    /// Set to true by checkCloud once the remote store answers without error; nothing here sets it
    /// back to false.
    /// </summary>
    public bool usecloud;


    /// <summary>
    /// true starts an upload without the success message; false starts a read that asks before
    /// loading.
    /// </summary>
    public void savescoresbtn(bool save)
    {
        if (save)
            StartCoroutine(savescores(false));
        else
            StartCoroutine(readscore(true));
    }

    public void buttonReadconfirm()
    {

        StartCoroutine(readscore(true));
    }

    public void buttonSaveconfirm()
    {
        StartCoroutine(savescores(true));
    }

    public void LoadGameFromWWW(bool messge)
    {
        // Stopping first keeps an earlier read or save from finishing after this one and
        // overwriting its result.
        StopAllCoroutines();

        if (messge)
                StartCoroutine(readscore(true));
        else
            StartCoroutine(readscore(false));
    }

    public void SaveGameToWWW(bool messge)
    {
        StopAllCoroutines();
        if (messge)
            StartCoroutine(savescores(true));
        else
            StartCoroutine(savescores(false));

    }

    public void usecloudcheck()
    {
        // Started by name, so renaming checkCloud makes this call fail at run time instead of at
        // compile time.
        StartCoroutine("checkCloud");
    }

    /// <summary>
    /// With load true, a read without a prompt and an upload both start at once; with false, only
    /// the local state is uploaded, and on success the id it sent is stored.
    /// </summary>
    void saveload(bool load)
    {
        if (load)
            StartCoroutine(readscore(false));

        StartCoroutine(savescores(false));

    }

    IEnumerator checkCloud()
    {
        // Without the stored id nothing is checked and usecloud keeps its value.
        if (PlayerPrefs.HasKey("iohas"))
        {

            string inputKey1 = "aZombieDeadCity";
            // The stored id is wrapped in a leading 1 and a trailing 0, so "abc" becomes "1abc0";
            // savescores and readscore build the same key.
            string inputKey2 = "1" + PlayerPrefs.GetString("iohas") + "0";
            string inputKey3 = "score";
            WWW webRequest2 = new WWW("https://saves.example/db/r.php?k1=" + inputKey1 + "&k2=" + inputKey2 + "&k3=" + inputKey3);
            yield return webRequest2;

            if (string.IsNullOrEmpty(webRequest2.error))
            {
                // A reply of exactly "x" means no remote save exists, which is treated as no
                // conflict.
                if(webRequest2.text!="x"){

                    string SplitString = webRequest2.text.ToString();
                    // The reply may hold several parts joined by "||"; only the last non-empty
                    // part is parsed, so "a||{...}" yields "{...}".
                    string[] tokens5 = SplitString.Split(new string[] { "||" }, System.StringSplitOptions.RemoveEmptyEntries);
                    string jsonString = tokens5[tokens5.Length - 1].ToString();
                    player = JsonUtility.FromJson<Player>(jsonString);
                    yield return  new WaitForSeconds(0.25f);
                
                              usecloud = true;
                    string tempudid;
                    try{
                        tempudid=player.fakeudid;
                    }catch{
                        tempudid="none";
                    }


                    // A missing local id reads as an empty string, so a device that has never
                    // completed a save gets the prompt whenever the remote save carries an id.
                    if (PlayerPrefs.GetString("fakeudid")!= tempudid)
                    {
                        string currentplayer = "XP: " + GamePrefs.experience + "\nGold: " + GamePrefs.gold + "\nCash: " + GamePrefs.money;
                        string cloutplayer = "XP: " + player.playerXp + "\nGold: " + player.playerCoins + "\nCash: " + player.playerCash;

                        // The local values are stamped with the current time, and the remote ones
                        // with the date stored in the save.
                        mesagesys._mesagesys.resolveSaveConflict(currentplayer,System.DateTime.Now.ToString("g"),cloutplayer,player.savedate);
                        // Yes loads the remote copy and also starts an upload; no only uploads the
                        // local copy.
                        mesagesys._mesagesys.onYes = delegate (){
                            saveload(true);
                        };
                        mesagesys._mesagesys.onNo = delegate (){
                            saveload(false);
                        };
                       
                    }


                   
                }else{
                       usecloud = true;

                }

             
            }

        }



    }

    /// <summary>
    /// Holds the last parsed remote save, shared by checkCloud, readscore and loadingGame;
    /// loadingGame uses whatever it holds, so it must run after a successful parse.
    /// </summary>
    public Player player;
    IEnumerator savescores(bool showMessage)
    {
        // Without the stored id the device vibrates and nothing is sent.
        if (!PlayerPrefs.HasKey("iohas"))
        {
            Handheld.Vibrate();
            yield break;
        }



      

        // Runs before the PlayerPrefs reads below, with a half-second wait before the snapshot is
        // taken.
        GamePrefs.savePrefs();
        yield return new WaitForSeconds(0.5f);


        Player playerInstance = new Player();
        playerInstance.playerName = "Nick";
        playerInstance.playerCoins = GamePrefs.gold.ToString();
        playerInstance.playerCash = GamePrefs.money.ToString();
        playerInstance.playerXp = GamePrefs.experience.ToString();
        playerInstance.tempInventory = PlayerPrefs.GetString("InventoryList");
        playerInstance.star1 = PlayerPrefs.GetString("star1standard");
        playerInstance.star2 = PlayerPrefs.GetString("star2standard");
        playerInstance.star3 = PlayerPrefs.GetString("star3standard");
       
        playerInstance.ownedWeapons = PlayerPrefs.GetString("OwnedWeapons");
        playerInstance.techLevel = GamePrefs.techLevel.ToString();
        playerInstance.WeaponUpgrades1 = PlayerPrefs.GetString("WeaponUpgrades1");
        playerInstance.WeaponUpgrades2 = PlayerPrefs.GetString("WeaponUpgrades2");
        playerInstance.WeaponUpgrades3 = PlayerPrefs.GetString("WeaponUpgrades3");
        playerInstance.WeaponUpgrades4 = PlayerPrefs.GetString("WeaponUpgrades4");
        playerInstance.WeaponUpgrades5 = PlayerPrefs.GetString("WeaponUpgrades5");
        playerInstance.currentWeapon1 = GamePrefs.currentWeapon1.ToString();
        playerInstance.currentWeapon2 = GamePrefs.currentWeapon2.ToString();
        playerInstance.DaysPlayed = GamePrefs.DaysPlayed.ToString();
        playerInstance.LastPlayDay = PlayerPrefs.GetString("LastPlayDay");
        playerInstance.Slot2 = PlayerPrefs.GetInt("Slot2").ToString();
        playerInstance.Slot3 = PlayerPrefs.GetInt("Slot3").ToString();
        playerInstance.collectedAchivements = PlayerPrefs.GetString("collectedAchivements");
        playerInstance.autosavename = GamePrefs.autosaveName;
        playerInstance.tsensitivity = GamePrefs.Tsensitivity.ToString();
        playerInstance.star1sniper = PlayerPrefs.GetString("star1sniper");
        playerInstance.star2sniper = PlayerPrefs.GetString("star2sniper");
        playerInstance.star3sniper = PlayerPrefs.GetString("star3sniper");
        playerInstance.star1world4 = PlayerPrefs.GetString("star1World4");
        playerInstance.star2world4 = PlayerPrefs.GetString("star2World4");
        playerInstance.star3world4 = PlayerPrefs.GetString("star3World4");
        playerInstance.adverts = GamePrefs.adverts.ToString();
        playerInstance.unlockedGoldOnly = GamePrefs.unlockedGoldOnly.ToString();
        playerInstance.unlockedNonGold = GamePrefs.unlockedNonGold.ToString();
        playerInstance.goldMultiplyer = GamePrefs.goldMultiplyer.ToString();
        playerInstance.moneyMultiplyer = GamePrefs.moneyMultiplyer.ToString();
        // Short date and time in the current culture; the same text goes into the save and into
        // the local "lastsavedate" key.
        string tempdate=System.DateTime.Now.ToString("g");
        playerInstance.savedate=tempdate;
        PlayerPrefs.SetString("lastsavedate",tempdate);

    

        string fakeid;
        // An existing id is reused; otherwise a new one comes from Random.Range(1000, 9999), whose
        // upper bound is exclusive, giving "fakeid1000" to "fakeid9998".
        if (PlayerPrefs.HasKey("fakeudid"))
        {
            fakeid = PlayerPrefs.GetString("fakeudid");
        }else{
            fakeid = "fakeid" + Random.Range(1000, 9999);
        }

        playerInstance.fakeudid = fakeid;

        string playerToJason = JsonUtility.ToJson(playerInstance);

        string inputKey1 = "aZombieDeadCity";
        string inputKey2 = "1" + PlayerPrefs.GetString("iohas") + "0";
        string inputKey3 = "score";
        // The JSON is URL-escaped because it travels as a query parameter.
        WWW webRequest = new WWW("https://saves.example/db/w.php?k1=" + inputKey1 + "&k2=" + inputKey2 + "&k3=" + inputKey3+ "&data=" + WWW.EscapeURL(playerToJason));

        yield return webRequest;
        // A failed upload always shows its error, whatever showMessage says, and an id made for
        // this attempt is not kept.
        if (!string.IsNullOrEmpty(webRequest.error))
        {
         
            mesagesys._mesagesys.startmsg(webRequest.error, "Unable to save game", "Close", null);

        }else{


            // The id is stored only after the server accepts the save, so the local and remote ids
            // match for checkCloud.
            PlayerPrefs.SetString("fakeudid",fakeid);
            PlayerPrefs.Save();
            if (showMessage)
            {
                mesagesys._mesagesys.startmsg(string.Empty, "Game saved", "Ok", null);
            }

        }
        

        
     
    }
           
    


    IEnumerator readscore(bool showMessage)
    {
        

        // A missing stored id is reported even when showMessage is false.
        if (!PlayerPrefs.HasKey("iohas"))
        {
            mesagesys._mesagesys.startmsg("Cannot find user", "Unable to read saved data", "Close", null);
            yield break;
        }

        string inputKey1 = "aZombieDeadCity";
        string inputKey2 = "1" + PlayerPrefs.GetString("iohas") + "0";
        string inputKey3 = "score";

        WWW webRequest = new WWW("https://saves.example/db/r.php?k1=" + inputKey1 + "&k2=" + inputKey2 + "&k3=" + inputKey3);

        yield return webRequest;


        // A reply of exactly "x" means no save exists, and the read ends without loading anything.
        if (webRequest.text == "x")
        {
            if (showMessage)
            {
                mesagesys._mesagesys.startmsg(string.Empty, "No save data found", "Close", null);
            }
            yield break;
        }

        // Errors are reported only when showMessage is true; either way, player keeps its earlier
        // value.
        if (!string.IsNullOrEmpty(webRequest.error))
        {
            if (showMessage)
            {

                mesagesys._mesagesys.startmsg(webRequest.error, "Error @ read data", "Close", null);
            }
            yield break;
        }


        string SplitString = webRequest.text.ToString();

        string[] tokens5 = SplitString.Split(new string[] { "||" }, System.StringSplitOptions.RemoveEmptyEntries);

        string jsonString=tokens5[tokens5.Length-1].ToString();



        // Replaces the shared player field; fields absent from the JSON come back as null.
        player = JsonUtility.FromJson<Player>(jsonString);


        if (showMessage)
        {
            int savedXp;
            // An unparseable XP leaves savedXp at 0. The level is 0.1 times the square root of the
            // XP, plus 1, truncated: 2500 XP gives 0.1 × 50 + 1 = 6, and 0 XP gives 1.
            int.TryParse(player.playerXp, out savedXp);
            mesagesys._mesagesys.askMsg("Load from last save?\n" + player.savedate + "\n Level = " + (int)(0.1f * Mathf.Sqrt(savedXp) + 1) + "  Gold = " + player.playerCoins + "  Cash = " + player.playerCash, "Load game", "Load", null);
            // Only the yes handler is set, so declining leaves the game unchanged.
            mesagesys._mesagesys.onYes = () =>
            {
                loadingGame();
            };
        }
        else
            loadingGame();
    }



    /// <summary>
    /// Writes the parsed player field into GamePrefs and PlayerPrefs; call it only after readscore
    /// has filled player.
    /// </summary>
    public void loadingGame()
    {

        int returnvalue;
        // TryParse sets its target to 0 on failure, so a missing or malformed number loads as 0
        // instead of throwing; one variable is reused for every field.
        int.TryParse(player.playerCoins, out returnvalue);
        GamePrefs.gold = returnvalue;

        int.TryParse(player.playerCash, out returnvalue);
        GamePrefs.money = returnvalue;

        int.TryParse(player.playerXp, out returnvalue);
        GamePrefs.experience = returnvalue;


        // Each array is restored by putting the saved string back under its key and letting
        // PlayerPrefsX read the array from that key, the reverse of the GetString reads in
        // savescores.
        PlayerPrefs.SetString("OwnedWeapons", player.ownedWeapons);
        GamePrefs.OwnedWeapons = PlayerPrefsX.GetBoolArray("OwnedWeapons");


        PlayerPrefs.SetString("InventoryList", player.tempInventory);
        GamePrefs.InventoryList = PlayerPrefsX.GetIntArray("InventoryList");

        int.TryParse(player.currentWeapon1, out returnvalue);
        GamePrefs.currentWeapon1 = returnvalue;

        int.TryParse(player.currentWeapon2, out returnvalue);
        GamePrefs.currentWeapon2 = returnvalue;


          int.TryParse(player.techLevel, out returnvalue);
        GamePrefs.techLevel = returnvalue;


        PlayerPrefs.SetString("WeaponUpgrades1", player.WeaponUpgrades1);    
        GamePrefs.WeaponUpgrades1 = PlayerPrefsX.GetIntArray("WeaponUpgrades1");


        PlayerPrefs.SetString("WeaponUpgrades2", player.WeaponUpgrades2);
        GamePrefs.WeaponUpgrades2 = PlayerPrefsX.GetIntArray("WeaponUpgrades2");

        PlayerPrefs.SetString("WeaponUpgrades3", player.WeaponUpgrades3);
        GamePrefs.WeaponUpgrades3 = PlayerPrefsX.GetIntArray("WeaponUpgrades3");

        PlayerPrefs.SetString("WeaponUpgrades4", player.WeaponUpgrades4);
        GamePrefs.WeaponUpgrades4 = PlayerPrefsX.GetIntArray("WeaponUpgrades4");

        PlayerPrefs.SetString("WeaponUpgrades5", player.WeaponUpgrades5);
        GamePrefs.WeaponUpgrades5 = PlayerPrefsX.GetIntArray("WeaponUpgrades5");


      


        //should be alwais 1
        PlayerPrefs.SetInt("speedStart", 1);
        GamePrefs.tutorialMode = false;


     
        PlayerPrefs.SetString("collectedAchivements", player.collectedAchivements);
        GamePrefs.collectedAchivements = PlayerPrefsX.GetIntArray("collectedAchivements");

        // Parses straight into GamePrefs, which becomes 0 when the text does not parse.
        float.TryParse(player.tsensitivity, out GamePrefs.Tsensitivity);


        GamePrefs.autosaveName = player.autosavename;
        PlayerPrefs.SetString("autosaveName", GamePrefs.autosaveName);

        MenuControl.pause = false;

    
        // Stored for every game state; below, these arrays enter GamePrefs only when the current
        // state is StandardMission.
        PlayerPrefs.SetString("star1standard", player.star1);
        PlayerPrefs.SetString("star2standard", player.star2);
        PlayerPrefs.SetString("star3standard", player.star3);

        int.TryParse(player.adverts, out GamePrefs.adverts);
        int.TryParse(player.unlockedGoldOnly, out GamePrefs.unlockedGoldOnly);
        int.TryParse(player.unlockedNonGold, out GamePrefs.unlockedNonGold);
        int.TryParse(player.goldMultiplyer, out GamePrefs.goldMultiplyer);
        int.TryParse(player.moneyMultiplyer, out GamePrefs.moneyMultiplyer);


        // Only the current game state's arrays go into GamePrefs.star1 to star3, and
        // missionProgress is recomputed from them; the other arrays stay in PlayerPrefs.
        if (GamePrefs._gameState==GamePrefs.GameState.StandardMission)
        {
            GamePrefs.star1 = PlayerPrefsX.GetBoolArray("star1standard");
            GamePrefs.star2 = PlayerPrefsX.GetBoolArray("star2standard");
            GamePrefs.star3 = PlayerPrefsX.GetBoolArray("star3standard");

            GamePrefs.missionProgress = GamePrefs.getMissionProgress();
        }



        // Only the first sniper field is tested; a save without it resets all three sniper arrays
        // to GamePrefs.MissionsMax false entries.
        if(!string.IsNullOrEmpty(player.star1sniper)){

            PlayerPrefs.SetString("star1sniper", player.star1sniper);
            PlayerPrefs.SetString("star2sniper", player.star2sniper);
            PlayerPrefs.SetString("star3sniper", player.star3sniper);

        } else {
            PlayerPrefsX.SetBoolArray("star1sniper", new bool[GamePrefs.MissionsMax]);
            PlayerPrefsX.SetBoolArray("star2sniper", new bool[GamePrefs.MissionsMax]);
            PlayerPrefsX.SetBoolArray("star3sniper", new bool[GamePrefs.MissionsMax]);
        }

        if ((GamePrefs._gameState == GamePrefs.GameState.SniperMission))
        {
            GamePrefs.star1 = PlayerPrefsX.GetBoolArray("star1sniper");
            GamePrefs.star2 = PlayerPrefsX.GetBoolArray("star2sniper");
            GamePrefs.star3 = PlayerPrefsX.GetBoolArray("star3sniper");

            GamePrefs.missionProgress = GamePrefs.getMissionProgress();


        }


        // The same rule applies to the world4 arrays.
        if(!string.IsNullOrEmpty(player.star1world4)){

            PlayerPrefs.SetString("star1World4", player.star1world4);
            PlayerPrefs.SetString("star2World4", player.star2world4);
            PlayerPrefs.SetString("star3World4", player.star3world4);

        }else{
            PlayerPrefsX.SetBoolArray("star1World4", new bool[GamePrefs.MissionsMax]);
            PlayerPrefsX.SetBoolArray("star2World4", new bool[GamePrefs.MissionsMax]);
            PlayerPrefsX.SetBoolArray("star3World4", new bool[GamePrefs.MissionsMax]);
        }

        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            GamePrefs.star1 = PlayerPrefsX.GetBoolArray("star1World4");
            GamePrefs.star2 = PlayerPrefsX.GetBoolArray("star2World4");
            GamePrefs.star3 = PlayerPrefsX.GetBoolArray("star3World4");

            GamePrefs.missionProgress = GamePrefs.getMissionProgress();

        }

        // If the game state matched none of the three branches, missionProgress keeps its earlier
        // value.
        GamePrefs.currentMission = GamePrefs.missionProgress;
        GamePrefs._selectedMission = GamePrefs.missionProgress;
        // Slots are only turned on here; a save holding "0" does not lock a slot that is already
        // open.
        if (player.Slot2 == "1") PlayerPrefs.SetInt("Slot2", 1);
        if (player.Slot3 == "1") PlayerPrefs.SetInt("Slot3", 1);
        // Requires an object named "Canvas" with a levelHolder component, since GameObject.Find
        // returns null otherwise.
        GameObject.Find("Canvas").GetComponent<levelHolder>().destroyButtons();
        // Persists once all loaded values have been set.
        GamePrefs.savePrefs();

    }


}
