using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation dialog for a purchase. The shop fills the fields and opens it; confirm closes it
/// and calls the sender's confirmed purchase for typeOfBuy and curency, cancel only closes it.
/// </summary>
public class BuyConfirmation : MonoBehaviour
{
    public enum TypeOfBuy
    {
        None,
        Weapon,
        UnlockSlot2,
        UnlockSlot3
    }

    public int typeOfBuy;
    // 1 is gold, 2 is money.
    public int curency;
    public string displayTxt;
    public GameObject senderObject;

    public Text text;
    public Button confirmButton;
    public Button cancelButton;

    void Awake()
    {
        confirmButton.onClick.AddListener(Confirm);
        cancelButton.onClick.AddListener(() => gameObject.SetActive(false));
    }

    void OnEnable()
    {
        text.text = displayTxt;
    }

    void Confirm()
    {
        gameObject.SetActive(false);
        switch ((TypeOfBuy)typeOfBuy)
        {
            case TypeOfBuy.Weapon:
                if (curency == 1)
                {
                    senderObject.GetComponent<weaponSetup>()._BuyForGoldConfirmed();
                }
                else if (curency == 2)
                {
                    senderObject.GetComponent<weaponSetup>()._BuyForMoneyConfirmed();
                }
                break;
            case TypeOfBuy.UnlockSlot2:
                if (curency == 1)
                {
                    senderObject.GetComponent<inventoryButtons>().UnlockSlot2ConfirmedGold();
                }
                break;
            case TypeOfBuy.UnlockSlot3:
                if (curency == 1)
                {
                    senderObject.GetComponent<inventoryButtons>().UnlockSlot3ConfirmedGold();
                }
                break;
        }
        // Saves what was bought; a slot unlock is only kept (Slot2/Slot3) by this.
        GamePrefs.savePrefs();
    }
}
