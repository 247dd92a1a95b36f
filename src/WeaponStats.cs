/*
 * Fills a weapon stats panel from values passed by the caller and from the weaponSetup component
 * on the chosen weapon object, then forwards upgrade clicks back to that component. setupStats
 * must run first, because it stores the weapon object that UpgradeButton, UpgradeForMoney and
 * UpgradeForGold all read. Magazine size is animated by the CountTo coroutine, while the other
 * values are written at once. Each stat row lights up to three stars from one upgrade counter, and
 * the panel's Animator plays a clip on each setup and each upgrade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponStats : MonoBehaviour {
    public GameObject upgradePanel;
    public Text damage;
    public Text speed;
    public Text magsize;
    public Text militarygrade;
    public Text precision;
    public Button upgrade2;
    public Button upgrade3;
    public Button upgrade4;
    public Button upgrade5;
    public GameObject underPwrd;
    /// <summary>
    /// Set by setupStats and null until then, so the upgrade methods need setupStats to have run
    /// first.
    /// </summary>
    GameObject currentWeapon;
    /// <summary>
    /// Last value written by CountTo; as a field rather than a local, overlapping runs would share
    /// it.
    /// </summary>
    private int shownValue;

    /// <summary>
    /// Seconds that CountTo takes to move the magazine figure from its old value to the new one.
    /// </summary>
    public float duration = 2.0f;

    public void UpgradeButton(int i) {
        // Forwards the index unchanged; what the index means is decided in weaponSetup._Upgrade.
        currentWeapon.GetComponent<weaponSetup>()._Upgrade(i);
    }
    public void setupStats(float _damage, float _speed, float _magsize, float _milgrade, float _precision, GameObject WObject, bool weaponBought, int _MaxUpgrades) {
        if (weaponBought) { upgradePanel.SetActive(true); }
        else {
            upgradePanel.SetActive(false);
        }
        currentWeapon = WObject;
        // Damage is shown as value over upgrade limit, so 3 and 5 give "3/5"; the float parameters
        // are concatenated as they are, so 2.5 shows as "2.5".
        damage.text = _damage + "/" + _MaxUpgrades;
        speed.text = _speed + "";
        // The start value is parsed from the text already on screen, so the label must hold a
        // plain integer before the first call.
        StartCoroutine(CountTo((int)_magsize, int.Parse(magsize.text),magsize));
        militarygrade.text = _milgrade + "";
        precision.text = _precision + "";
        // A button is disabled once its counter equals the last index of its step array: with four
        // steps, an upgradeCount2 of 3 disables upgrade2. Buttons 2 to 5 pair with counters 2 to
        // 5.
        if (currentWeapon.GetComponent<weaponSetup>().c2step.Length - 1 == currentWeapon.GetComponent<weaponSetup>().upgradeCount2) { //--------------------------Upgrades
            upgrade2.interactable = false;
        }
        else { upgrade2.interactable = true; }
        if (currentWeapon.GetComponent<weaponSetup>().c3step.Length - 1 == currentWeapon.GetComponent<weaponSetup>().upgradeCount3) {
            upgrade3.interactable = false;
        }
        else { upgrade3.interactable = true; }
        if (currentWeapon.GetComponent<weaponSetup>().c4step.Length - 1 == currentWeapon.GetComponent<weaponSetup>().upgradeCount4) {
            upgrade4.interactable = false;
        }
        else { upgrade4.interactable = true; }
        if (currentWeapon.GetComponent<weaponSetup>().c5step.Length - 1 == currentWeapon.GetComponent<weaponSetup>().upgradeCount5) {
            upgrade5.interactable = false;
        }
        else { upgrade5.interactable = true; }

        
        // GetComponentInChildren returns the label's own Transform first, and enumerating a
        // Transform walks its direct children, so only the label's children named Star1 to Star3
        // are touched. Each star is reset to white before it may be lit, because the panel is
        // reused across weapons.
        Transform speedRow = speed.GetComponentInChildren<Transform>();
        foreach (Transform child in speedRow) {
            if (child.name == "Star1") {
                child.GetComponent<Image>().color = Color.white;
                // Star n lights when the counter exceeds n minus 1, so an upgradeCount2 of 2
                // lights Star1 and Star2 and leaves Star3 white.
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount2 > 0) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star2") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount2 > 1) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star3") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount2 > 2) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
        }

        // The magazine row follows upgradeCount3, military grade follows upgradeCount4 and
        // precision follows upgradeCount5, all by the same star rule.
        Transform magsizeRow = magsize.GetComponentInChildren<Transform>();
        foreach (Transform child in magsizeRow) {
            if (child.name == "Star1") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount3 > 0) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star2") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount3 > 1) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star3") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount3 > 2) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
        }

        Transform militaryGradeRow = militarygrade.GetComponentInChildren<Transform>();
        foreach (Transform child in militaryGradeRow) {
            if (child.name == "Star1") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount4 > 0) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star2") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount4 > 1) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star3") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount4 > 2) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
        }

        Transform precisionRow = precision.GetComponentInChildren<Transform>();
        foreach (Transform child in precisionRow) {
            if (child.name == "Star1") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount5 > 0) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star2") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount5 > 1) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
            if (child.name == "Star3") {
                child.GetComponent<Image>().color = Color.white;
                if (currentWeapon.GetComponent<weaponSetup>().upgradeCount5 > 2) {
                    child.GetComponent<Image>().color = Color.yellow;
                }
            }
        }

        GetComponent<Animator>().Play("StatsPanel");
    }
    /// <summary>
    /// Blinks underPwrd off and on, half a second each, until the coroutine is stopped or this
    /// object is disabled.
    /// </summary>
    IEnumerator Underpow() {
        while (true) {
            underPwrd.SetActive(false);
            yield return new WaitForSeconds(.5f);
            underPwrd.SetActive(true);
            yield return new WaitForSeconds(.5f);
        }
    }
    IEnumerator CountTo(int target, int oldTarget, Text currenttext) {
        int start = oldTarget;
        // A target of 0 exits before touching the text, so the previous figure stays on screen.
        if (target == 0) {
            yield break;
        }
        float timer = 0;
        // Time is added after each yield, so the first frame shows the start value. With start 30,
        // target 40 and duration 2, a timer of 1 gives progress 0.5 and shows 35; the cast
        // truncates any fraction.
        while (timer < duration) {
            float progress = timer / duration;
            shownValue = (int)Mathf.Lerp(start, target, progress);
            currenttext.text = shownValue + "";
            yield return null;
            timer += Time.deltaTime;
        }
        // The loop stops before progress reaches 1, so the exact target is written here.
        shownValue = target;
        currenttext.text = shownValue + "";
    }
    public void UpgradeForMoney(int money) {
        // Both purchase paths play the "Upgrade" clip first and then pass the amount unchanged to
        // weaponSetup.
        GetComponent<Animator>().Play("Upgrade");
        currentWeapon.GetComponent<weaponSetup>()._UpgradeForMoney(money);
    }
    public void UpgradeForGold(int gold) {
        GetComponent<Animator>().Play("Upgrade");
        currentWeapon.GetComponent<weaponSetup>()._UpgradeForGold(gold);
    }
}
