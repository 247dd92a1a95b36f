/*
 * Checks the menu shops through clicks: buying and upgrading weapons, equipping slots, items and
 * inventory slots, the weapon list, the timed test-weapon offer, and the armory tutorial. Menu
 * starts the menu and then sets gold and money and clears tutorialMode, so the funds each case
 * needs are set after the saved state has loaded. Several tests restart the game to check that
 * what was bought persists. Shown uses activeInHierarchy, so an object under a hidden parent
 * counts as hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    void Menu(int gold, int money)
    {
        StartMenu();
        GamePrefs.gold = gold;
        GamePrefs.money = money;
        // tutorialMode is cleared so the purchases run outside the tutorial, which has its own
        // test below.
        GamePrefs.tutorialMode = false;
    }

    bool Shown(string name) => Find(name).activeInHierarchy;

    [Fact]
    public void WeaponShopBuysUpgradesEquipsAndKeepsItAfterARestart()
    {
        Menu(70, 3999);
        // Buying for money with 3999 fails: it opens the money buy panel, and neither money nor
        // ownership changes.
        Run("click OpenArmory", "click Select4", "click Weapon4/BuyPanelButton/BuyForMoney", "click ConfirmBuy");
        Assert.True(Shown("BuyMoneyPanel"));
        Assert.Equal((3999, false), (GamePrefs.money, GamePrefs.OwnedWeapons[4]));
        GamePrefs.money = 5000;
        Run("click Weapon4/BuyPanelButton/BuyForGold");
        Assert.Equal("Purchase Shotgun for 20 ", TextOf("BuyConfirmation/Text"));
        Run("click ConfirmBuy");
        // The gold buy takes 20 of 70, equips weapon 4 as primary and stores 18 under _ammoSlot.
        Assert.Equal((50, 4, 18), (GamePrefs.gold, GamePrefs.currentWeapon1, PlayerPrefs.GetInt("_ammoSlot")));
        // The first magazine upgrade costs all 5000 money, and the second costs all 50 gold,
        // leaving that upgrade at level 2.
        Run("click UpgradeMagazine", "click UpgradeForMoney", "wait 0.2", "click UpgradeMagazine", "click UpgradeForGold", "wait 0.2");
        Assert.Equal((0, 0, 2), (GamePrefs.gold, GamePrefs.money, GamePrefs.WeaponUpgrades3[4]));
        // With the backup slot chosen, equipping weapon 1 writes only currentWeapon2.
        Run("click BackupSlot", "click Select1", "click Weapon1/EquipPanelButton");
        Assert.Equal((4, 1), (GamePrefs.currentWeapon1, GamePrefs.currentWeapon2));

        Restart();
        Run("click OpenArmory", "click Select4", "wait 2.5");
        Assert.Equal((true, 2, 4, 1), (GamePrefs.OwnedWeapons[4], GamePrefs.WeaponUpgrades3[4], GamePrefs.currentWeapon1, GamePrefs.currentWeapon2));
        Assert.Equal((0, 0), (GamePrefs.gold, GamePrefs.money));
        Assert.Equal("28", TextOf("MagSize"));
        // At level 2, the second upgrade star is yellow and the third is white.
        Assert.Equal(Color.yellow, Get<Image>("MagSize/Star2").color);
        Assert.Equal(Color.white, Get<Image>("MagSize/Star3").color);
        // An owned, equipped weapon shows neither its buy button nor its equip button.
        Assert.False(Shown("Weapon4/BuyPanelButton") || Shown("Weapon4/EquipPanelButton"));
    }

    // Tech: 100 * 1.3^(level+3) down to a multiple of 50, or 10 gold; the others 5000 money, then 50, then 200 gold.
    [Theory]
    [InlineData("UpgradeDamage", 0, 0, 200)]
    [InlineData("UpgradeDamage", 4, 10, 0)]
    [InlineData("UpgradeSpeed", 0, 0, 5000)]
    [InlineData("UpgradeMilitary", 1, 50, 0)]
    [InlineData("UpgradePrecision", 2, 200, 0)]
    public void UpgradesChargeTheirLadderPrice(string button, int level, int gold, int money)
    {
        Menu(1000, 10000);
        // UpgradeDamage uses techLevel instead of an array. Any other button not named here falls
        // back to WeaponUpgrades5.
        var stat = button == "UpgradeSpeed" ? GamePrefs.WeaponUpgrades2 : button == "UpgradeMilitary" ? GamePrefs.WeaponUpgrades4 : GamePrefs.WeaponUpgrades5;
        if (button == "UpgradeDamage") GamePrefs.techLevel = level; else stat[1] = level;
        Run("click OpenArmory", "click " + button);
        // Only the gold price is read from the label. The money cases are checked through the
        // balance alone.
        if (gold > 0) Assert.Equal(gold.ToString(), TextOf("UpgradeForGold/Price"));
        Run(gold > 0 ? "click UpgradeForGold" : "click UpgradeForMoney", "wait 0.2");
        // Funds of 1000 gold and 10000 money are enough for every row. For example, tech level 0:
        // 100 × 1.3³ = 219.7, rounded down to 200 money.
        Assert.Equal((1000 - gold, 10000 - money), (GamePrefs.gold, GamePrefs.money));
        Assert.Equal(level + 1, button == "UpgradeDamage" ? GamePrefs.techLevel : stat[1]);
    }

    // A stat raised past its bar's maximum (49 * 1.3 > 60) stops there and the bar turns blue.
    [Fact]
    public void AStatBarUpgradeStopsAtTheBarsMaximum()
    {
        StartMenu();
        GamePrefs.WeaponUpgrades3[17] = 1;
        Run("click OpenArmory", "click Select17", "wait 3", "click MagazineBar SlidePlay._upgrade", "wait 8");
        Assert.Equal(("60", Color.blue), (TextOf("MagSize"), Get<SlidePlay>("MagazineBar").Fill.color));
    }

    [Theory]
    [InlineData("UpgradeDamage", 4, true)]
    [InlineData("UpgradeDamage", 5, false)]
    [InlineData("UpgradeMagazine", 2, true)]
    [InlineData("UpgradeMagazine", 3, false)]
    public void UpgradesLockAtTheirCap(string button, int level, bool open)
    {
        StartMenu();
        // Both levels are set in every row, but each row checks only its own button.
        GamePrefs.techLevel = GamePrefs.WeaponUpgrades3[1] = level;
        Run("click OpenArmory");
        Assert.Equal(open, Get<Button>(button).interactable);
    }

    // Gold and money never go below zero: a purchase short of them opens the matching buy panel and changes nothing.
    [Theory]
    [InlineData("BuyGoldPanel", "OpenArmory;Select4;Weapon4/BuyPanelButton/BuyForGold;ConfirmBuy")]
    [InlineData("BuyGoldPanel", "OpenArmory;UpgradeDamage;UpgradeForGold")]
    [InlineData("BuyMoneyPanel", "OpenArmory;UpgradeSpeed;UpgradeForMoney")]
    [InlineData("BuyMoneyPanel", "OpenItems;Item7/Buy/BuyMoney")]
    [InlineData("BuyGoldPanel", "OpenItems;Slot3Locked;ConfirmBuy")]
    [InlineData("BuyGoldPanel", "OpenWeaponTest;ShowOffer;BuyOffer")]
    public void APurchaseShortOfFundsOpensTheBuyPanelAndChangesNothing(string panel, string clicks)
    {
        Menu(1, 1);
        // Each semicolon-separated name becomes one click.
        foreach (var c in clicks.Split(';')) Run("click " + c);
        Wait(0.2f);
        Assert.True(Shown(panel));
        // With 1 gold and 1 money, no purchase goes through: balances, tech level, item 7 and slot
        // 3 all stay as they were.
        Assert.Equal((1, 1, 0, 0, false), (GamePrefs.gold, GamePrefs.money, GamePrefs.techLevel, GamePrefs.InventoryList[7], GameSettings.slot3Unlock));
        // Of weapons 1, 4 and 5, only weapon 1 is owned.
        Assert.Equal(new[] { 1 }, Array.FindAll(new[] { 1, 4, 5 }, w => GamePrefs.OwnedWeapons[w]));
    }

    [Theory]
    [InlineData(false, GamePrefs.GameState.StandardMission, 3, 0)]
    [InlineData(true, GamePrefs.GameState.StandardMission, 1, 3)]
    [InlineData(false, GamePrefs.GameState.SniperMission, 1, 3)]
    public void AnEquipWritesExactlyOneSlot(bool backupTapped, GamePrefs.GameState state, int primary, int backup)
    {
        StartMenu();
        GamePrefs.OwnedWeapons[3] = true;
        GamePrefs._gameState = state;
        Run("click OpenArmory");
        if (backupTapped) Run("click BackupSlot");
        Run("click Select3", "click Weapon3/EquipPanelButton");
        Assert.Equal((primary, backup), (GamePrefs.currentWeapon1, GamePrefs.currentWeapon2));
        // The defaults of 1 and 0 match the starting loadout, so an unwritten key still compares
        // equal.
        Assert.Equal((primary, backup), (PlayerPrefs.GetInt("currentWeapon1", 1), PlayerPrefs.GetInt("currentWeapon2", 0)));
    }

    [Fact]
    public void WeaponListShowsBuysUpgradesEquipsAndRestoresTheChosenEntry()
    {
        StartMenu();
        Run("click OpenWeaponList", "click List3", "wait 0.3");
        Assert.Equal(("SMG", true, false, "90", "16"), (TextOf("ListStats/name"), Shown("ListStats/Buy"), Shown("ListStats/Upgrade"), TextOf("c1"), TextOf("c3")));
        Run("click ListStats/Buy", "wait 0.3");
        Assert.Equal((false, true, true, true), (Shown("ListStats/Buy"), Shown("ListStats/Upgrade"), Shown("ListStats/Equip"), Shown("List3/Owned")));
        Run("click List3", "wait 0.3", "click ListStats/Equip");
        // Equipping from the list also stores firstWeapon and switches the primary icon.
        Assert.Equal((3, 3, "SMG"), (GamePrefs.currentWeapon1, PlayerPrefs.GetInt("firstWeapon"), Get<Image>("PrimaryIcon").sprite.name));
        Run("click ListStats/Upgrade", "wait 0.3");
        // After the upgrade, the stats show the raised values, and Equip is hidden for the weapon
        // already equipped.
        Assert.Equal(("100", "21", "5.5", "0.3", false), (TextOf("c1"), TextOf("c3"), TextOf("c5"), TextOf("c2"), Shown("ListStats/Equip")));
        Run("click List1", "wait 0.3");
        Assert.Equal(("60", "12"), (TextOf("c1"), TextOf("c3")));
        Run("click EquipBackup", "click List2", "wait 0.3");
        Assert.Equal((3, 1), (GamePrefs.currentWeapon1, GamePrefs.currentWeapon2));
        // Prefs are saved before Restart, so the entry chosen last, Revolver, is the one the list
        // opens on.
        GamePrefs.savePrefs();
        Restart();
        Run("click OpenWeaponList", "wait 0.3");
        Assert.Equal("Revolver", TextOf("ListStats/name"));
    }

    [Fact]
    public void TestOfferSellsAtHalfPriceStartsTheTimerAndMovesOnWhenItExpires()
    {
        Menu(12, 0);
        Run("click OpenWeaponTest", "click ShowOffer");
        // The offer halves the price 25 and truncates it to 12, exactly the 12 gold held.
        Assert.Equal(("Assault rifle", "25", "12"), (TextOf("OfferName"), TextOf("OldPrice"), TextOf("NewPrice")));
        Run("click BuyOffer");
        Assert.Equal((true, 0), (GamePrefs.OwnedWeapons[5], GamePrefs.gold));
        Run("click PlayTest");
        // The timer shows just under six hours right after the test starts.
        Assert.Matches("^5:59:5[0-9]$", TextOf("TimeLeft"));
        Wait(10);
        Assert.Equal(("TESTRANGE", GamePrefs.GameState.TestWeapon), (Scene, GamePrefs._gameState));

        // Sets the countdown an hour in the past, as a DateTime binary string, so it has expired
        // by the restart.
        PlayerPrefs.SetString("timerCountdown", DateTime.Now.AddHours(-1).ToBinary().ToString());
        Restart();
        Run("click OpenWeaponTest", "wait 1");
        // Expiry raises timerSetCount to 1, removes the countdown key and moves the offer on to
        // the next weapon.
        Assert.Equal((1, false, "Battle rifle"), (PlayerPrefs.GetInt("timerSetCount"), PlayerPrefs.HasKey("timerCountdown"), TextOf("WeaponName")));
    }

    // Counts 0, 1, 2 pick the three weapons' indices 1, 2, 1; the offer is half the gold price, truncated.
    [Theory]
    [InlineData(0, 5, "12")]
    [InlineData(1, 8, "20")]
    [InlineData(2, 5, "12")]
    public void TheTestWeaponFollowsTheTimerCount(int count, int weapon, string price)
    {
        StartMenu();
        PlayerPrefs.SetInt("timerSetCount", count);
        Run("click OpenWeaponTest", "click ShowOffer");
        Assert.Equal((weapon, price), (GamePrefs.currentWeaponToTest, TextOf("NewPrice")));
    }

    // A list of one weapon offers that weapon at any count (the panel opens instead of hanging).
    [Fact]
    public void ASingleTestWeaponIsChosenAtAnyCount()
    {
        StartMenu();
        PlayerPrefs.SetInt("timerSetCount", 2);
        var wt = Get<weaponTest>("WeaponTest");
        // Only the third weapon of the list is kept, so every count must resolve to it.
        wt.posibleWeaponsToTest = new[] { wt.posibleWeaponsToTest[2] };
        // The open runs on a task with a ten-second limit, so a hang fails the test instead of
        // stalling the run.
        Assert.True(System.Threading.Tasks.Task.Run(() => Run("click OpenWeaponTest")).Wait(10000));
        Assert.Equal((8, "Battle rifle"), (GamePrefs.currentWeaponToTest, TextOf("WeaponName")));
    }

    [Fact]
    public void ItemsBuyAndEquipIntoSlotsAndASlotUnlockSurvivesARestart()
    {
        Menu(105, 1000);
        GamePrefs.InventoryList[2] = 3;
        // Item 4 costs more than 1000, so the money panel opens and nothing is bought.
        Run("click OpenItems", "click Item4/Buy/BuyMoney");
        Assert.True(Shown("BuyMoneyPanel"));
        Assert.Equal((1000, 0), (GamePrefs.money, GamePrefs.InventoryList[4]));
        Run("click Item5/Buy/BuyMoney");
        // Item 5 takes all 1000 money, adds 5 to its count and fills slot 1.
        Assert.Equal((0, 5, 5), (GamePrefs.money, GamePrefs.InventoryList[5], GamePrefs.inventorySlot1));
        Run("click Slot2Locked");
        // Unlocking slot 2 costs 100 gold, leaving 5.
        Assert.Equal("Unlock slot 2 for 100 ", TextOf("BuyConfirmation/Text"));
        Run("click ConfirmBuy", "click Slot2", "click Item2/Equip", "click CloseItems", "click OpenItems");
        Assert.Equal((5, 5, 2), (GamePrefs.gold, GamePrefs.inventorySlot1, GamePrefs.inventorySlot2));
        Assert.Equal(("Grenades", "Armor", "3", "Empty"), (TextOf("Slot1/Name"), TextOf("Slot2/Name"), TextOf("Slot2/Quantity"), TextOf("Slot3/Name")));
        Assert.True(Shown("InventoryPanel/Show5") && !Shown("InventoryPanel/Show0"));

        Restart();
        Run("click OpenItems", "click Slot3");
        // Slot 3 is still locked after the restart, so tapping it does nothing.
        Assert.Contains("Slot3 has no interactable button", Log);
        Assert.Equal((false, true, 5, 2), (Shown("Slot2Locked"), Shown("Slot3Locked"), GamePrefs.gold, GamePrefs.inventorySlot2));
        Assert.True(Get<Toggle>("Slot2").interactable);
    }

    // A new item fills the first empty unlocked slot (slot 2), not the chosen slot 1 over its item; a locked slot stays empty.
    [Fact]
    public void ABoughtItemFillsAnEmptyUnlockedSlot()
    {
        Menu(0, 10000);
        GameSettings.slot2Unlock = true;
        GamePrefs.InventoryList[1] = GamePrefs.inventorySlot1 = 1;
        Run("click OpenItems", "click Item4/Buy/BuyMoney", "click Item3/Buy/BuyMoney");
        // The third item's Equip button is shown because it found no free unlocked slot.
        Assert.Equal((1, 4, 0, true), (GamePrefs.inventorySlot1, GamePrefs.inventorySlot2, GamePrefs.inventorySlot3, Shown("Item3/Equip")));
    }

    [Fact]
    public void WhatIsBoughtAndEarnedIsKeptWhenTheGameIsLeft()
    {
        Menu(100, 0);
        // The "quit" step leaves the game before Restart.
        Run("click OpenItems", "click Item1/Buy/BuyGold", "click CloseItems", "click OpenShare", "click ShareText", "quit");
        Restart();
        // The 1-gold item purchase and its count were kept across the quit.
        Assert.Equal((99, 1), (GamePrefs.gold, GamePrefs.InventoryList[1]));
    }

    [Fact]
    public void TutorialHelpsBuyTheSecondWeaponThenShowsItsStartPanelAndSkipHidesAll()
    {
        StartMenu();
        Run("click OpenArmory", "click Select2", "click TutorialEquip");
        // The tutorial's equip step opens the purchase of the Revolver for 10 gold.
        Assert.Equal("Purchase Revolver for 10 ", TextOf("BuyConfirmation/Text"));
        Run("click CancelBuy", "wait 1");
        // Cancelling leaves the hint and a tutorial buy button on screen.
        Assert.True(Shown("TutorialHint") && Shown("TutorialBuy") && !Shown("TutorialDone"));
        Run("click TutorialBuy", "click ConfirmBuy", "wait 0.6");
        // The buy spends all the gold and marks weapon 2 as owned.
        Assert.Equal((true, 0), (GamePrefs.OwnedWeapons[2], GamePrefs.gold));
        Assert.True(!Shown("TutorialHint") && !Shown("TutorialBuy") && Shown("TutorialDone"));
        Run("click SkipTutorial", "wait 1");
        Assert.False(Shown("TutorialDone") || Shown("TutorialEquip"));
        // Skipping hides the tutorial panels and removes the tutorial component.
        Assert.Null(Find("Tutorial").GetComponent<tutorial>());
    }

    [Fact]
    public void MissionTutorialHelpersPressTheGrenadeAndHealthButtons()
    {
        StartMenu();
        // Twelve seconds get past the intro of the first mission, with the tutorial helpers in
        // place.
        Run("click Level0", "click Play", "wait 12");
        int grenades = GamePrefs.InventoryList[5], health = GamePrefs.InventoryList[1];
        Run("click ThrowGrenade", "click Tutorial1(Clone) tutorial.useHealth");
        // Each helper uses one of its item: one grenade and one health item.
        Assert.Equal((grenades - 1, health - 1), (GamePrefs.InventoryList[5], GamePrefs.InventoryList[1]));
    }
}
