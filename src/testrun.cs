/*
 * Sets up a test run of one level without going through the menus. Awake hides the level object
 * and maps the chosen LevelTest to a GamePrefs game state. Start then creates the _GamePrefs
 * object from Resources, waits, fills in the mission and two weapon slots for that test and sets
 * testBed. After a longer wait it adds the "Player" scene and only then shows the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class testrun : MonoBehaviour
{
   
    public enum LevelTest 
    {
        StandardMission,
        SniperMission,
        MiniGun,
        helicopter,
        weapontest,
    }

    public GameObject LevelForTest;
    public LevelTest _LevelTest;
    public void Awake()
    {
        // The level stays hidden until the Player scene has finished loading at the end of Start.
        LevelForTest.SetActive(false);
        if(_LevelTest == LevelTest.SniperMission)
        {
            GamePrefs._gameState = GamePrefs.GameState.SniperMission;
        }
        if (_LevelTest == LevelTest.StandardMission)
        {
            GamePrefs._gameState = GamePrefs.GameState.StandardMission;
        }
        if (_LevelTest == LevelTest.MiniGun)
        {
            GamePrefs._gameState = GamePrefs.GameState.MiniGun;
        }
        if (_LevelTest == LevelTest.helicopter)
        {
            // The helicopter test maps to the world4 game state rather than a state of its own
            // name.
            GamePrefs._gameState = GamePrefs.GameState.world4;
        }
        if (_LevelTest == LevelTest.weapontest)
        {
            GamePrefs._gameState = GamePrefs.GameState.TestWeapon;
        }
    }
	IEnumerator Start ()
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("_GamePrefs", typeof(GameObject)));
        // Renaming strips the "(Clone)" suffix so GameObject.Find("_GamePrefs") lookups match this
        // instance.
        go.name = "_GamePrefs";
        yield return new WaitForSeconds(1);
        if (_LevelTest == LevelTest.SniperMission)
        {
            // Each test writes its own mission number and weapon indexes. The values are set one
            // second after the prefab appears.
            GamePrefs.currentMission = 8;
            GamePrefs.currentWeapon1 = 7;
            GamePrefs.currentWeapon2 = 8;
            GamePrefs.testBed = true;
        }
        if (_LevelTest == LevelTest.StandardMission)
        {
            GamePrefs.currentMission = 1;
            GamePrefs.currentWeapon1 = 2;
            GamePrefs.currentWeapon2 = 4;
            GamePrefs.testBed = true;
        }
        if (_LevelTest == LevelTest.MiniGun)
        {
            GamePrefs.currentMission = 0;
            GamePrefs.currentWeapon1 = 11;
            GamePrefs.currentWeapon2 = 8;
            GamePrefs.testBed = true;
        }
        if (_LevelTest == LevelTest.weapontest)
        {
            GamePrefs.currentMission = 1;
            GamePrefs.currentWeapon1 = 11;
            GamePrefs.currentWeapon2 = 4;
            GamePrefs.testBed = true;
        }
        if (_LevelTest == LevelTest.helicopter)
        {
            GamePrefs.currentMission = 4;
            GamePrefs.currentWeapon1 = 10;
            GamePrefs.currentWeapon2 = 17;
            GamePrefs.testBed = true;
        }
        yield return new WaitForSeconds(5);
        // The scene loads additively, so this test scene and its objects stay loaded alongside
        // Player.
        yield return SceneManager.LoadSceneAsync("Player", LoadSceneMode.Additive);
        LevelForTest.SetActive(true);
    }
}
