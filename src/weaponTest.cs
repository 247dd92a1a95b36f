/*
 * Picks a weapon for the test range from a rotating list keyed by the saved "timerSetCount", shows
 * it, and offers it at half its gold price while it is not owned. ChoseWeaponForTesting runs on
 * enable and again inside showSpecialOffer, because the offer and Buy both read the selected index
 * and the GameSettings reference that it sets. PlayTestMission either shows the offer or starts
 * the countdown and loads the test scene, depending on ownership and on whether a "timerCountdown"
 * key exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class weaponTest : MonoBehaviour {
    public GameObject[] posibleWeaponsToTest; //Cjose weapon by time
    public Text currentWeaponName;
    public Image currentWeaponImage;
    GameSettings gamesettingscomponent;
    
    
    public GameObject specialOfferPanel;
    int fintweapon;
    int selected;
    public Text textTittle;
    public GameObject showStats;
    public Text offerName;
    public Image offerImage;
    public Text oldPrice;
    public Text newPrice;
    /// <summary>
    /// Offer price set by showSpecialOffer and charged by Buy; it keeps its last value while an
    /// owned weapon is shown.
    /// </summary>
    int price;
    public GameObject buyGold;
    GamePrefs _gamePrefs;
    public void ChoseWeaponForTesting() {
        selected = 0;
        int i = 0;
        // The index advances once per count and wraps to 0 on reaching the last slot; the wrap
        // does not use up a count. With three weapons, counts 0, 1 and 2 give indices 1, 2 and 1;
        // a single weapon is index 0 at every count.
        while (i <= PlayerPrefs.GetInt("timerSetCount", 0) && posibleWeaponsToTest.Length > 1) {
            if (selected == posibleWeaponsToTest.Length - 1) { selected = 0; }
            else {
                selected++;
                i++;
            }
        }
        GamePrefs.currentWeaponToTest = posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber;
        // Both components live on the object named "_GamePrefs", which must exist in the scene.
        // The name displayed is the sprite's own name.
        gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        _gamePrefs = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>();
        currentWeaponImage.sprite = gamesettingscomponent.WeaponSprites[GamePrefs.currentWeaponToTest];
        currentWeaponName.text = gamesettingscomponent.WeaponSprites[GamePrefs.currentWeaponToTest].name;
    }
    public void showStatsss() {
        showStats.SetActive(true);
        showSpecialOffer();
    }
    private void OnEnable() {
        showStats.SetActive(false);
        ChoseWeaponForTesting();
        // The title depends only on whether the key exists, not on its value.
        if (PlayerPrefs.HasKey("timerCountdown")) {
            textTittle.text = "Special offer";
        }
        else {
            textTittle.text = "Weapon available for testing";
        }
    }
    public void showSpecialOffer() {

        ChoseWeaponForTesting();
        int selctedWeaponInt = posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber;
        if (GamePrefs.OwnedWeapons[selctedWeaponInt] == false) {
            // Half the gold price, truncated: a _Gold of 125 gives 62.5 and a price of 62.
            price = (int)(posibleWeaponsToTest[selected].GetComponent<weaponSetup>()._Gold * 0.5f);
            offerImage.sprite = gamesettingscomponent.WeaponSprites[GamePrefs.currentWeaponToTest];
            offerName.text = "" + gamesettingscomponent.WeaponSprites[GamePrefs.currentWeaponToTest].name;
            specialOfferPanel.SetActive(true);
            newPrice.text = price + "";
            oldPrice.text = posibleWeaponsToTest[selected].GetComponent<weaponSetup>()._Gold + "";
        }
        else { specialOfferPanel.SetActive(false); }
        // Records the count for the weapon last viewed, whether or not an offer was shown.
        PlayerPrefs.SetInt("LastTestWeaponPlayed", PlayerPrefs.GetInt("timerSetCount", 0));
        PlayerPrefs.Save();
    }
    public void Buy() {
        // Charges the price last computed by showSpecialOffer. On success, ownership is set on the
        // weaponSetup and in GamePrefs.OwnedWeapons, the array is written to PlayerPrefs, gold is
        // reduced and prefs are saved.
        if (GamePrefs.gold >= price) {
            posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponBought = true;
            GamePrefs.OwnedWeapons[posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber] = true;
            PlayerPrefsX.SetBoolArray("OwnedWeapons", GamePrefs.OwnedWeapons);
            GamePrefs.gold -= price;
            Debug.Log(GamePrefs.gold);
            specialOfferPanel.SetActive(false);
            GamePrefs.savePrefs();
        }
        else {
            // Without enough gold, only the gold purchase panel opens; nothing else changes.
            buyGold.SetActive(true);
        }
    }
    public void PlayTestMission() {
        int selctedWeaponInt = posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber;
        if (GamePrefs.OwnedWeapons[selctedWeaponInt] == false) {
            // An unowned weapon with a countdown running gets the offer instead of the mission;
            // with no countdown, one is started and the test range loads.
            if (PlayerPrefs.HasKey("timerCountdown")) {

                showSpecialOffer();
                specialOfferPanel.SetActive(true);
            }
            else {
                specialOfferPanel.SetActive(false);
                GamePrefs._gameState = GamePrefs.GameState.TestWeapon;
                GamePrefs.currentMission = 0;
                GetComponent<countdowntimer>().SetTimer();
                _gamePrefs.GetComponent<ScreenManager>().StartLoading("TESTRANGE");
            }
        }
        else {
            // An owned weapon always loads the test range, starting a countdown only when none
            // exists.
            if (PlayerPrefs.HasKey("timerCountdown")) {
               
            }
            else {
                GetComponent<countdowntimer>().SetTimer();
            }
            specialOfferPanel.SetActive(false);
            GamePrefs._gameState = GamePrefs.GameState.TestWeapon;
            GamePrefs.currentMission = 0;
            _gamePrefs.GetComponent<ScreenManager>().StartLoading("TESTRANGE");
        }
        
    }
}
