/*
 * Sets up the in-mission HUD when a level scene starts. Awake picks the control layout, finds or
 * creates the persistent "_GamePrefs" object and caches its GameSettings, and hides or shows
 * objects for the current game state. Start runs one second later. It fills the two weapon slots
 * from GameSettings.WeaponSprites, using the static weapon indices in GamePrefs, and selects a
 * weapon through the PlayerWeapons component on "FPS Weapons". EndLevel marks the mission failed
 * and returns to the _MasterLevel scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class LevelManger : MonoBehaviour
{
    public Image primary, secundary;
    public Text PrimaryWeaponName, BackupWeaponName;
    public GameObject primGO;
    public GameObject GamePrefsPrefab;

    public GameObject DronBriefieng, DronBriefiengHealth, panelHealth, panelHealthSniper, HealthBarSlider, SuppliesBarSlider;
    public GameObject[] disableforWorld4;

    GameSettings gamesettingscomponent;
    public GameObject actioncamera, defaultControls, joystickControls;
    void Awake()
    {
        
		// Joystick controls appear only when the joystick setting is chosen and the mission is a
		// standard one; every other combination gets the default controls.
		if (GameSettings._GameControlls == GameSettings.GameControlls.joystickMobile & GamePrefs._gameState == GamePrefs.GameState.StandardMission)
        {
            joystickControls.SetActive(true);
            defaultControls.SetActive(false);
        } else
        {
            joystickControls.SetActive(false);
            defaultControls.SetActive(true);
        }
        

        // Start reads gamesettingscomponent, so the cached component must be set here, either from
        // the existing object or from a fresh copy of the prefab.
        if (GameObject.Find("_GamePrefs"))
        {
            gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        }
        else
        {
            GameObject go = Instantiate(GamePrefsPrefab);
            // The copy is renamed so that later GameObject.Find("_GamePrefs") calls, here and in
            // other scenes, locate it.
            go.name = "_GamePrefs";
            gamesettingscomponent = go.GetComponent<GameSettings>();
        }
        if (GamePrefs._gameState == GamePrefs.GameState.world4 || GamePrefs._gameState == GamePrefs.GameState.TestWeapon)
        {
            foreach (GameObject tmpobj in disableforWorld4)
            {
                tmpobj.SetActive(false);
            }
        }
        if (GamePrefs._gameState == GamePrefs.GameState.SniperMission) actioncamera.SetActive(true);

    }
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        // Unity's object test is false for a null or destroyed sprite, so an empty WeaponSprites
        // entry leaves that slot's image and label as they were.
        if (gamesettingscomponent.WeaponSprites[GamePrefs.currentWeapon1])
        {
            primary.GetComponent<Image>().sprite = gamesettingscomponent.WeaponSprites[GamePrefs.currentWeapon1];
            PrimaryWeaponName.text = gamesettingscomponent.WeaponSprites[GamePrefs.currentWeapon1].name;
        }
        if (gamesettingscomponent.WeaponSprites[GamePrefs.currentWeapon2])
        {
            secundary.GetComponent<Image>().sprite = gamesettingscomponent.WeaponSprites[GamePrefs.currentWeapon2];
            BackupWeaponName.text = gamesettingscomponent.WeaponSprites[GamePrefs.currentWeapon2].name;
        }
        // Sniper missions always show WeaponSprites[7] in the primary slot and select the primary
        // weapon, overriding what was just set from currentWeapon1.
        if (GamePrefs._gameState == GamePrefs.GameState.SniperMission)
        {
            primGO.SetActive(true);
            primary.GetComponent<Image>().sprite = gamesettingscomponent.WeaponSprites[7];
            PrimaryWeaponName.text = gamesettingscomponent.WeaponSprites[7].name;
            PrimaryWeapon();
        }
        else if (GamePrefs.currentWeapon1 == 0 || GamePrefs.currentWeapon1 == GamePrefs.currentWeapon2)
        {
            primGO.SetActive(false);
			backupWeapon();
			if (GamePrefs._gameState == GamePrefs.GameState.SniperMission)
			{
				secundary.GetComponent<Image>().sprite = gamesettingscomponent.WeaponSprites[7];
				BackupWeaponName.text = gamesettingscomponent.WeaponSprites[7].name;
			}

        }
    }

    public void EndLevel()
    {
        GamePrefs.lastMissionFailed = true;
        // Time.timeScale is global and survives a scene load, so it is reset to 1 before loading.
        Time.timeScale = 1;
        SceneManager.LoadScene("_MasterLevel");
    }
    /// <summary>
    /// The weapons object is looked up by name on every call, so a scene without "FPS Weapons"
    /// makes this throw.
    /// </summary>
    public void PrimaryWeapon()
    {
        GameObject.Find("FPS Weapons").GetComponent<PlayerWeapons>().selectPrimaryWeapon();
    }
    public void backupWeapon()
    {
        GameObject.Find("FPS Weapons").GetComponent<PlayerWeapons>().selectBackupWeapon();
    }
}
