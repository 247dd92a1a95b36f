/*
 * The Reward calls add up cash, gold and item grants until ShowPanel turns them into one text
 * list, adds them to GamePrefs and saves, so every item number must index both InventorySprites
 * and InventoryList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Collects the rewards it is given, then ShowPanel lists them, grants them once and opens the
/// panel; the close button hides it.
/// </summary>
public class RewardPanel : MonoBehaviour
{
    public Text titleText;
    public Text rewardsText;
    public Button closeButton;

    int money;
    int gold;
    /// <summary>
    /// Parallel to quantities: entry i of each list is one grant, so the same item given twice
    /// shows as two lines.
    /// </summary>
    List<int> items = new List<int>();
    List<int> quantities = new List<int>();

    void Awake()
    {
        closeButton.onClick.AddListener(() => gameObject.SetActive(false));
    }

    public void RewardMoney(int amount)
    {
        money += amount;
    }

    public void RewardGold(int amount)
    {
        gold += amount;
    }

    public void RewardInventory(int item, int quantity)
    {
        items.Add(item);
        quantities.Add(quantity);
    }

    public void ShowPanel(string title)
    {
        string list = string.Empty;
        if (money != 0)
        {
            // Grants add up first: RewardMoney(100) twice shows "Cash +200".
            list += "Cash +" + money + "\n";
        }
        if (gold != 0)
        {
            list += "Gold +" + gold + "\n";
        }
        for (int i = 0; i < items.Count; i++)
        {
            list += GameSettings.instanceGS.InventorySprites[items[i]].name + " +" + quantities[i] + "\n";
        }
        titleText.text = title;
        rewardsText.text = list.TrimEnd('\n');

        GamePrefs.money += money;
        GamePrefs.gold += gold;
        for (int i = 0; i < items.Count; i++)
        {
            GamePrefs.InventoryList[items[i]] += quantities[i];
        }
        // Clearing the tallies means a second ShowPanel without new rewards lists and grants
        // nothing.
        money = 0;
        gold = 0;
        items.Clear();
        quantities.Clear();
        GamePrefs.savePrefs();

        gameObject.SetActive(true);
    }
}
