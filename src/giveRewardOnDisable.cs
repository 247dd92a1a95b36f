/*
 * One second after being enabled, adds the configured money, gold, inventory quantity and weapon
 * ownership to GamePrefs, then saves locally and to the cloud. Index fields count only when above
 * zero, so slot 0 is never granted. The object destroys itself one second after being disabled.
 */
using UnityEngine;
public class giveRewardOnDisable : MonoBehaviour {
    public int moneyQ;
    public int goldQ;

    public int weaponOrder;

    public int inventoryOrder;
    public int inventoryQuant;
    void OnEnable()
    {
        Invoke("GiveRevard", 1f);
    }
    void GiveRevard()
    {
        if (goldQ > 0) {
            GamePrefs.gold += goldQ;
        }
        if (moneyQ > 0) {
            GamePrefs.money += moneyQ;
        }
        if (inventoryOrder > 0) {
            GamePrefs.InventoryList [inventoryOrder] += inventoryQuant;
        }
        if (weaponOrder > 0) {
            GamePrefs.OwnedWeapons [weaponOrder] = true;
        }
        GamePrefs.savePrefs();
        CloudSaver.AutoSaveForAll();
    }
    void OnDisable()
    {
        Invoke("usedGameObject", 1f);
    }

    void usedGameObject()
    {
        Destroy(gameObject);
    }
}
