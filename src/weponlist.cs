/*
 * Drives one entry of a weapon selection list, identified by weaponNum, against the player's
 * PlayerWeapons order. Selecting an entry stores its number in GamePrefs.currentWeaponList, and
 * the delays coroutine refills the shared stats panel from that weapon's WeaponBehavior.
 * buyWeapon, upgrade, equip and equipBackup then act on currentWeaponList rather than on
 * weaponNum. Ownership badges come from WeaponBehavior.haveWeapon, equip choices go to PlayerPrefs
 * and PlayerWeapons, and the weapon camera object shows while the entry is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class weponlist : MonoBehaviour {

    public int weaponNum;
    public Sprite[] WeaponImg;
    public GameObject WeaponImgPrim;
    public GameObject weaponStats;
    public GameObject Equiped;
    public GameObject Owned;
    public GameObject weaponCamObj;
    public bool backupWeapon;
    public GameObject PlayerObj;
    PlayerWeapons playweapons;
    WeaponBehavior CurrentWeaponBehaviorComponent;

    /// <summary>
    /// These arrays are static, so every entry shares one set of five ten-slot arrays.
    /// </summary>
    public static float[] w1 = new float[10];
    public static float[] w2 = new float[10];
    public static float[] w3 = new float[10];
    public static float[] w4 = new float[10];
    public static float[] w5 = new float[10];


    public void Start() {
        GamePrefs.currentWeaponList = 1;
        // Restores the last selected entry, or 0 when the key is absent.
        GamePrefs.currentWeaponList = PlayerPrefs.GetInt("weaponList");
        weaponCamObj.SetActive(false);
        // At startup the equipped badge shows for both the primary and the backup weapon; OnEnable
        // shows it for the primary only.
        if (GamePrefs.currentWeapon1 == weaponNum) {
            Equiped.SetActive(true);
           
        }
        if (GamePrefs.currentWeapon2 == weaponNum) {
            Equiped.SetActive(true);

        }
        if (GamePrefs.OwnedWeapons[weaponNum])
        {
            Owned.SetActive(true);
        }
        else {
            Owned.SetActive(false);
        }
        playweapons = PlayerObj.GetComponentInChildren<PlayerWeapons>();
        CurrentWeaponBehaviorComponent = playweapons.weaponOrder[weaponNum].GetComponent<WeaponBehavior>();

        // Each entry's Start copies the saved primary and backup numbers into PlayerWeapons.
        playweapons.firstWeapon = GamePrefs.currentWeapon1;
        playweapons.backupWeapon = GamePrefs.currentWeapon2;
        // This overrides the OwnedWeapons result above, so the badge follows haveWeapon on the
        // WeaponBehavior at this entry's slot in weaponOrder.
        if (CurrentWeaponBehaviorComponent.haveWeapon) { Owned.SetActive(true); }
        else { Owned.SetActive(false); }
        // Only the entry matching the restored selection fills the stats panel at startup.
        if (GamePrefs.currentWeaponList==weaponNum)
        {
            selectWeapon();
        }
        // Needs a child named "Title" that carries a Text component.
        GameObject title = transform.Find("Title").gameObject;
        title.GetComponent<Text>().text = playweapons.weaponOrder[weaponNum].name + "";
    }

    public void selectWeapon() {
        GamePrefs.currentWeaponList = weaponNum;
        StartCoroutine("delays");
    }
    /// <summary>
    /// The stats panel is turned off for 0.2 seconds and back on each time a weapon is picked. Only
    /// direct children of the panel are matched by name.
    /// </summary>
    IEnumerator delays() {
        weaponCamObj.SetActive(false);
       
        CurrentWeaponBehaviorComponent = playweapons.weaponOrder[GamePrefs.currentWeaponList].GetComponent<WeaponBehavior>();
        
        weaponStats.gameObject.SetActive(false);
        yield return new WaitForSeconds(.2f);
        weaponStats.gameObject.SetActive(true);
        Transform allChildren = weaponStats.GetComponentInChildren<Transform>();
        foreach (Transform child in allChildren) {
            // The children c1 to c5 show the selected weapon's damage, fire rate, clip size,
            // reload time and range.
            if (child.name == "c1") {
                child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.damage + "";
            }
            if (child.name == "c2") {
                child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.fireRate + "";
            }
            if (child.name == "c3") {
                child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.bulletsPerClip + "";
            }
            if (child.name == "c4") {
                child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.reloadTime + "";
            }
            if (child.name == "c5") {
                child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.range + "";
            }
            if (child.name == "name") {
                child.GetComponent<Text>().text = playweapons.weaponOrder[GamePrefs.currentWeaponList].name + "";
            }
            // Buy shows only for an unowned weapon, and Upgrade only for an owned one.
            if (child.name == "Buy") {
                if (CurrentWeaponBehaviorComponent.haveWeapon) {
                    child.gameObject.SetActive(false);
                 
                }
                else {
                    child.gameObject.SetActive(true);
                }
            }
            if (child.name == "Upgrade") {
                if (CurrentWeaponBehaviorComponent.haveWeapon) {
                    child.gameObject.SetActive(true);
                }
                else {
                    child.gameObject.SetActive(false);
                }
            }
            if (child.name == "Equip") {
                // This compares the primary weapon with this entry's weaponNum, not with the
                // selected weapon.
                if (GamePrefs.currentWeapon1 == weaponNum) {
                    child.gameObject.SetActive(false);
                }
                else if (CurrentWeaponBehaviorComponent.haveWeapon) {
                    child.gameObject.SetActive(true);
                }
                else {
                    child.gameObject.SetActive(false);
                }
            }
            // Runs once per child, so the camera is back on after the first child, whatever its
            // name.
            weaponCamObj.SetActive(true);
        }
    }
    void OnEnable() {
        weaponCamObj.SetActive(true);
        if (GamePrefs.currentWeapon1 != weaponNum)
        {
            Equiped.SetActive(false);
        }
        else {
            Equiped.SetActive(true);
        }
        // Looked up here as well because OnEnable runs before Start on first activation, when
        // playweapons is still unset.
        playweapons = PlayerObj.GetComponentInChildren<PlayerWeapons>();
        CurrentWeaponBehaviorComponent = playweapons.weaponOrder[weaponNum].GetComponent<WeaponBehavior>();
        if (CurrentWeaponBehaviorComponent.haveWeapon) { Owned.SetActive(true); }
        else { Owned.SetActive(false); }
    }
    /// <summary>
    /// Acts on currentWeaponList, not weaponNum, so it affects whichever weapon was last selected;
    /// then marks the entry owned and refreshes the panel.
    /// </summary>
    public void buyWeapon() {
        CurrentWeaponBehaviorComponent = playweapons.weaponOrder[GamePrefs.currentWeaponList].GetComponent<WeaponBehavior>();
        CurrentWeaponBehaviorComponent.haveWeapon=true;
        weaponStats.SetActive(true);
        Owned.SetActive(true);
        StartCoroutine("delays");
    }
    public void upgrade() {
        CurrentWeaponBehaviorComponent = playweapons.weaponOrder[GamePrefs.currentWeaponList].GetComponent<WeaponBehavior>();
        // Each call adds 10 damage and adds 5 to clip size and to range of the selected weapon, so
        // damage 40 becomes 50; fire rate and reload time are unchanged.
        CurrentWeaponBehaviorComponent.damage = CurrentWeaponBehaviorComponent.damage + 10;
        CurrentWeaponBehaviorComponent.bulletsPerClip = CurrentWeaponBehaviorComponent.bulletsPerClip + 5;
        CurrentWeaponBehaviorComponent.range = CurrentWeaponBehaviorComponent.range + 5;
        StartCoroutine("delays");
    }
    public void equip()
    {
        weaponStats.SetActive(false);
       
        // Saved under "firstWeapon" and copied to GamePrefs and PlayerWeapons, so the choice holds
        // at the next Start. The panel is toggled off and on around the change.
        PlayerPrefs.SetInt("firstWeapon", GamePrefs.currentWeaponList);
        GamePrefs.currentWeapon1 = GamePrefs.currentWeaponList;
        playweapons.firstWeapon = GamePrefs.currentWeapon1;
        weaponStats.SetActive(true);
        Debug.Log(playweapons.firstWeapon);
        // The primary image uses this entry's weaponNum, while the saved choice uses
        // currentWeaponList.
        WeaponImgPrim.GetComponent<Image>().sprite = WeaponImg[weaponNum];
    }
    public void equipBackup() {
        weaponStats.SetActive(false);
       
        // Works like equip but for the backup slot, saved under "backupWeapon", and changes no
        // image.
        PlayerPrefs.SetInt("backupWeapon", GamePrefs.currentWeaponList);
        GamePrefs.currentWeapon2 = GamePrefs.currentWeaponList;
        playweapons.backupWeapon = GamePrefs.currentWeapon2;
        weaponStats.SetActive(true);
        Debug.Log(playweapons.backupWeapon);

    }

    void OnDisable() {
        weaponCamObj.SetActive(false);
    }

}
