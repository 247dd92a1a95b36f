/*
 * Shows the three inventory slots and sells the two locked ones for gold. Each slot holds an index
 * into GamePrefs.InventoryList and into the InventorySprites table on the "_GamePrefs"
 * GameSettings. OnEnable sets the lock state and falls back to entry 0 for empty or locked slots;
 * LateUpdate then refreshes sprites, names and counts every frame. Unlocking takes two steps:
 * UnlockSlot2/3 open the BuyConfirmation dialog, and the ConfirmedGold methods take the gold and
 * open the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventoryButtons : MonoBehaviour
{


    public GameObject slot2locked;
    public GameObject slot3locked;
    public Toggle slot2;
    public Toggle slot3;
    public Image Slot1Sprite;
    public Image Slot2Sprite;
    public Image Slot3Sprite;

    public Text NameSlot1;
    public Text NameSlot2;
    public Text NameSlot3;

    public Text quantitySlot1;
    public Text quantitySlot2;
    public Text quantitySlot3;

    public GameObject MoreGold;

    private GameSettings gamesettingscomponent;
    /// <summary>
    /// Gold prices shown in the dialog text and charged by the confirmed handlers.
    /// </summary>
    int slot2GoldPrice = 100;
    int slot3GoldPrice = 200;

    public GameObject confirmPurchase;
    void Awake()
    {

        gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
    }

    void OnEnable()
    {
        // Lock overlays follow the Slot2/Slot3 preferences, while the slot contents below follow
        // the GameSettings flags.
        if (PlayerPrefs.GetInt("Slot2") > 0)
        {
            slot2locked.SetActive(false);
            slot2.interactable = true;
        }

        if (PlayerPrefs.GetInt("Slot3") > 0)
        {
            slot3locked.SetActive(false);
            slot3.interactable = true;
        }


        // The selected index reads both the item count and its sprite; entry 0 is the fallback
        // whenever the selected item has run out.
        if (GamePrefs.InventoryList[GamePrefs.inventorySlot1] > 0)
        {

        
            Slot1Sprite.sprite = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1];
            NameSlot1.text = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1].name;
            quantitySlot1.text = "" + GamePrefs.InventoryList[GamePrefs.inventorySlot1];
        }
        else
        {
            // Resetting the stored index means LateUpdate, which reads it every frame, shows entry
            // 0 from now on.
            GamePrefs.inventorySlot1 = 0;
            Slot1Sprite.sprite = gamesettingscomponent.InventorySprites[0];
            NameSlot1.text = gamesettingscomponent.InventorySprites[0].name;
            quantitySlot1.text = " Empty ";


        }


        if (GameSettings.slot2Unlock)
        {
            if (GamePrefs.InventoryList[GamePrefs.inventorySlot2]> 0)
            {
     
                Slot2Sprite.sprite = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2];
                NameSlot2.text = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2].name;
                quantitySlot2.text = "" +
                GamePrefs.InventoryList[GamePrefs.inventorySlot2];
            }
            else
            {
                Slot2Sprite.sprite = gamesettingscomponent.InventorySprites[0];
                NameSlot2.text = gamesettingscomponent.InventorySprites[0].name;
                quantitySlot2.text = " Empty ";
            }
        }
        else
        {
            // A locked slot is forced back to index 0 so LateUpdate shows the fallback entry for
            // it.
            GamePrefs.inventorySlot2 = 0;
        }


        if (GameSettings.slot3Unlock)
        {
            if (GamePrefs.InventoryList[GamePrefs.inventorySlot3]> 0)
            {
      
                Slot3Sprite.sprite = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3];
                NameSlot3.text = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3].name;
                quantitySlot3.text = "" + GamePrefs.InventoryList[GamePrefs.inventorySlot3];
            }
            else
            {
                Slot3Sprite.sprite = gamesettingscomponent.InventorySprites[0];
                NameSlot3.text = gamesettingscomponent.InventorySprites[0].name;
                quantitySlot3.text = " Empty ";
            }
        }
        else
        {
            GamePrefs.inventorySlot3 = 0;
        }

    }


    /// <summary>
    /// Rewrites all three slots every frame from the current indices, so a new selection appears
    /// without re-enabling. Quantities here are always the raw count, so the " Empty " labels set
    /// in OnEnable are replaced after one frame.
    /// </summary>
    void LateUpdate()
    {

   
        Slot1Sprite.sprite = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1];
        NameSlot1.text = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1].name;
        quantitySlot1.text = "" +
       GamePrefs.InventoryList[GamePrefs.inventorySlot1];
        Slot2Sprite.sprite = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2];
        Slot3Sprite.sprite = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3];
        NameSlot2.text = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2].name;
        NameSlot3.text = gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3].name;
        quantitySlot2.text = "" +
             GamePrefs.InventoryList[GamePrefs.inventorySlot2];
        quantitySlot3.text = "" +
            GamePrefs.InventoryList[GamePrefs.inventorySlot3];

    }

    public void UnlockSlot2()
    {
        // Only configures and opens the shared BuyConfirmation dialog, with this object as sender
        // and text such as "Unlock slot 2 for 100 "; no gold is taken here.
        confirmPurchase.GetComponent<BuyConfirmation>().typeOfBuy = (int)BuyConfirmation.TypeOfBuy.UnlockSlot2;
        confirmPurchase.GetComponent<BuyConfirmation>().curency = 1;
        confirmPurchase.GetComponent<BuyConfirmation>().displayTxt = "Unlock slot 2 for " + slot2GoldPrice + " ";
        confirmPurchase.GetComponent<BuyConfirmation>().senderObject = gameObject;
        confirmPurchase.SetActive(true);



    }

    public void UnlockSlot2ConfirmedGold()
    {
        // Charges only when gold covers the price: 150 gold leaves 50 and unlocks the slot; 99
        // gold changes nothing and opens the MoreGold panel.
        if (GamePrefs.gold >= slot2GoldPrice)
        {
            GamePrefs.gold -= slot2GoldPrice;
            // Only sets the in-memory flag; BuyConfirmation's save then writes it to the Slot2
            // preference read in OnEnable.
            GameSettings.slot2Unlock = true;
            slot2locked.SetActive(false);
            slot2.interactable = true;
        }
        else
        {
            MoreGold.SetActive(true);
        }
    }

    public void UnlockSlot3()
    {
        // Same dialog setup as UnlockSlot2, with the slot 3 purchase type and the 200 price.
        confirmPurchase.GetComponent<BuyConfirmation>().typeOfBuy = (int)BuyConfirmation.TypeOfBuy.UnlockSlot3;
        confirmPurchase.GetComponent<BuyConfirmation>().curency = 1;
        confirmPurchase.GetComponent<BuyConfirmation>().displayTxt = "Unlock slot 3 for " + slot3GoldPrice + " ";
        confirmPurchase.GetComponent<BuyConfirmation>().senderObject = gameObject;
        confirmPurchase.SetActive(true);


    }

    public void UnlockSlot3ConfirmedGold()
    {
        // Same check as slot 2 at price 200: 250 gold leaves 50; below 200 only MoreGold is shown.
        if (GamePrefs.gold >= slot3GoldPrice)
        {
            GamePrefs.gold -= slot3GoldPrice;
            // As with slot 2, only the in-memory flag changes here.
            GameSettings.slot3Unlock = true;
            slot3locked.SetActive(false);
            slot3.interactable = true;
        }
        else
        {
            MoreGold.SetActive(true);
        }
    }




}
