using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buy or equip buttons of one shop entry (weaponSetup or inventorySetup). The entry hands
/// itself over; the buttons show the prices or the count and call the entry's buy or equip method.
/// </summary>
public class BuyArmoryPanel : MonoBehaviour
{
    // Buy panel.
    public Button goldButton;
    public Text goldPrice;
    public Button moneyButton;
    public Text moneyPrice;
    public Text quantityText;
    // Equip button.
    public Button equipButton;
    public Text countText;

    GameObject sender;
    int quantity;

    void Awake()
    {
        if (goldButton)
        {
            goldButton.onClick.AddListener(BuyForGold);
        }
        if (moneyButton)
        {
            moneyButton.onClick.AddListener(BuyForMoney);
        }
        if (equipButton)
        {
            equipButton.onClick.AddListener(Equip);
        }
    }

    /// <summary>
    /// A price of 0 hides that currency's button, so nothing is given away for free. buyType is 1
    /// for every shop entry.
    /// </summary>
    public void setupBuyButton(int money, int gold, int quantity, int buyType, GameObject sender)
    {
        this.sender = sender;
        this.quantity = quantity;
        goldPrice.text = gold.ToString();
        moneyPrice.text = money.ToString("N0");
        goldButton.gameObject.SetActive(gold > 0);
        moneyButton.gameObject.SetActive(money > 0);
        if (quantityText)
        {
            quantityText.text = "x" + quantity;
        }
    }

    public void equipWeaponButton(int weaponNumber, GameObject sender)
    {
        this.sender = sender;
    }

    public void reffEquip(GameObject sender, int count)
    {
        this.sender = sender;
        if (countText)
        {
            countText.text = count.ToString();
        }
    }

    void BuyForGold()
    {
        if (sender.GetComponent<weaponSetup>())
        {
            sender.GetComponent<weaponSetup>()._BuyForGold();
        }
        else
        {
            sender.GetComponent<inventorySetup>()._BuyForGold(quantity);
        }
    }

    void BuyForMoney()
    {
        if (sender.GetComponent<weaponSetup>())
        {
            sender.GetComponent<weaponSetup>()._BuyForMoney();
        }
        else
        {
            sender.GetComponent<inventorySetup>()._BuyForMoney(quantity);
        }
    }

    void Equip()
    {
        if (sender.GetComponent<weaponSetup>())
        {
            sender.GetComponent<weaponSetup>()._EquipWeapon();
        }
        else
        {
            sender.GetComponent<inventorySetup>()._RefEquip();
        }
    }
}
