// The menu's shop: buy-gold and buy-money panels (Purchaser), the confirmation dialog, the armory (weaponSetup entries,
// WeaponStats), the weapon list (weponlist), the test offer (weaponTest, countdowntimer), items and slots
// (inventorySetup, inventoryButtons, slotpanel, InventoryPanel) and the weapon-buy tutorial.
using UnityEngine;
using UnityEngine.UI;
using static Host.MasterLevelScene;

namespace Host
{
    public static class MenuShopPanels
    {
        /// <summary>
        /// Builds the shop under canvas. The buy panels and the confirmation dialog come first
        /// because armory and item entries hold references to them. The armory returns its entries,
        /// indexed by weapon number, for the test offer.
        /// </summary>
        public static void Build(Transform canvas)
        {
            // open is the container passed to every shop Panel. The confirmation dialog and the
            // tutorial are built without it.
            var open = SceneKit.UI("ShopButtons", canvas).transform;
            // One Purchaser on a root object serves every gold and money button.
            var purchaser = SceneKit.Obj("Purchaser", null, typeof(Purchaser)).GetComponent<Purchaser>();
            var buyGold = Panel("BuyGoldPanel", canvas, open);
            // foreach gives each iteration a fresh q, so each lambda keeps its own amount: the
            // "350 gold" button calls buyGoldSwitcher(350). The money row works the same way with
            // buyMoneySwitcher.
            foreach (int q in new[] { 20, 120, 350, 650, 2200, 10000 }) SceneKit.Button("Gold" + q, buyGold.transform, q + " gold", () => purchaser.buyGoldSwitcher(q));
            SceneKit.Button("RestorePurchases", buyGold.transform, "Restore", purchaser.RestorePurchases);
            var buyMoney = Panel("BuyMoneyPanel", canvas, open);
            foreach (int q in new[] { 2000, 12000, 35000, 65000, 220000, 1000000 }) SceneKit.Button("Money" + q, buyMoney.transform, q + " cash", () => purchaser.buyMoneySwitcher(q));

            // One confirmation dialog is shared by every armory and item entry. Its Yes and No
            // buttons get no listener here.
            var confirm = SceneKit.UI("BuyConfirmation", canvas, typeof(BuyConfirmation));
            var bc = confirm.GetComponent<BuyConfirmation>();
            bc.text = SceneKit.Text("Text", confirm.transform);
            bc.confirmButton = SceneKit.Button("ConfirmBuy", confirm.transform, "Yes");
            bc.cancelButton = SceneKit.Button("CancelBuy", confirm.transform, "No");
            SceneKit.Inactive(confirm);

            var entries = Armory(canvas, open, confirm, buyGold, buyMoney);
            WeaponList(canvas, open);
            WeaponTest(canvas, open, entries, buyGold);
            Items(canvas, open, confirm, buyGold, buyMoney);
            Tutorial(canvas);
        }

        /// <summary>
        /// Builds slot buttons, the stats panel with its upgrade buttons and bars, one shared
        /// upgrade dialog, and one entry per weapon number from 1 up. Returns the entries array.
        /// </summary>
        static GameObject[] Armory(Transform canvas, Transform open, GameObject confirm, GameObject buyGold, GameObject buyMoney)
        {
            var armory = Panel("Armory", canvas, open).transform;
            // Equips go to the primary slot while PrimaryBlink is shown, otherwise to the backup slot.
            var blink = SceneKit.UI("PrimaryBlink", armory);
            SceneKit.Button("PrimarySlot", armory, "Primary", () => blink.SetActive(true));
            SceneKit.Button("BackupSlot", armory, "Backup", () => blink.SetActive(false));

            // The stats panel gets an Animator and two half-second clips, StatsPanel and Upgrade.
            var statsGo = SceneKit.UI("StatsPanel", armory, typeof(Animator), typeof(WeaponStats));
            EngineHost.AddClip(statsGo, "StatsPanel", 0.5f, null);
            EngineHost.AddClip(statsGo, "Upgrade", 0.5f, null);
            var st = statsGo.GetComponent<WeaponStats>();
            var s = statsGo.transform;
            // Stat makes a text that starts at "0" and puts three star images under it. Damage is
            // made without stars.
            Text Stat(string name) { var t = SceneKit.Text(name, s, "0"); for (int i = 1; i <= 3; i++) SceneKit.Image("Star" + i, t.transform); return t; }
            st.damage = SceneKit.Text("Damage", s, "0");
            st.speed = Stat("Speed");
            st.magsize = Stat("MagSize");
            st.militarygrade = Stat("Military");
            st.precision = Stat("Precision");
            st.underPwrd = SceneKit.Inactive(SceneKit.UI("StatsUnderPowered", s));
            st.upgradePanel = SceneKit.UI("UpgradePanel", s);
            var up = st.upgradePanel.transform;
            // UpgradeButton takes the stat number: 1 for damage (labelled Tech), 2 speed, 3
            // magazine, 4 military, 5 precision. Buttons 2 to 5 are stored on WeaponStats, while
            // the damage button goes to every weaponSetup as upgradeDamage.
            var upgradeDamage = SceneKit.Button("UpgradeDamage", up, "Tech", () => st.UpgradeButton(1));
            st.upgrade2 = SceneKit.Button("UpgradeSpeed", up, "Speed", () => st.UpgradeButton(2));
            st.upgrade3 = SceneKit.Button("UpgradeMagazine", up, "Magazine", () => st.UpgradeButton(3));
            st.upgrade4 = SceneKit.Button("UpgradeMilitary", up, "Military", () => st.UpgradeButton(4));
            st.upgrade5 = SceneKit.Button("UpgradePrecision", up, "Precision", () => st.UpgradeButton(5));
            // Stat bars: sliderCalc on the speed, SlidePlay stepping blocks for the magazine and playing its clip for the grade.
            var speedBar = SceneKit.Slider("SpeedBar", s, 0, 1);
            // Slider ranges are 0 to 1 for speed, 0 to 60 for the magazine and 0 to 2 for the
            // grade. Each bar's script is handed the matching stat Text as referenceText.
            speedBar.gameObject.AddComponent<sliderCalc>().referenceText = st.speed;
            var magBar = SceneKit.Slider("MagazineBar", s, 0, 60);
            var magPlay = magBar.gameObject.AddComponent<SlidePlay>();
            magPlay.blockMode = true;
            magPlay.referenceText = st.magsize;
            magPlay.Fill = SceneKit.Image("Fill", magBar.transform);
            magPlay.defaultColor = Color.white;
            var gradeBar = SceneKit.Slider("MilitaryBar", s, 0, 2);
            // The grade bar gets its own Animator and a one-second sliderAnim clip.
            gradeBar.gameObject.AddComponent<Animator>();
            EngineHost.AddClip(gradeBar.gameObject, "sliderAnim", 1f, null);
            gradeBar.gameObject.AddComponent<SlidePlay>().referenceText = st.militarygrade;

            // The upgrade dialog: its first Text is the question _Upgrade writes.
            var uc = SceneKit.UI("UpgradeConfirm", armory);
            SceneKit.Text("Message", uc.transform);
            // Both upgrade buttons pass 0. Their Price texts are shared by every weapon entry
            // through UpgradePriceGold and UpgradePriceMoney.
            var goldUp = SceneKit.Button("UpgradeForGold", uc.transform, null, () => st.UpgradeForGold(0));
            var moneyUp = SceneKit.Button("UpgradeForMoney", uc.transform, null, () => st.UpgradeForMoney(0));
            SceneKit.Button("CancelUpgrade", uc.transform, "Cancel", () => uc.SetActive(false));
            var priceGold = SceneKit.Text("Price", goldUp.transform);
            var priceMoney = SceneKit.Text("Price", moneyUp.transform);
            SceneKit.Inactive(uc);

            var pick = SceneKit.UI("WeaponPicker", armory).transform;
            var names = GamePrefsPrefab.WeaponNames;
            // entries has one slot per weapon name, but the loop starts at 1, so slot 0 stays
            // unset and entries[w] is weapon w. setups is one shorter and holds weapon w at index
            // w - 1.
            var entries = new GameObject[names.Length];
            var setups = new weaponSetup[names.Length - 1];
            for (int w = 1; w < names.Length; w++)
            {
                var e = SceneKit.UI("Weapon" + w, armory, typeof(weaponSetup));
                var ws = e.GetComponent<weaponSetup>();
                var steps = GamePrefsPrefab.Steps(w);
                ws.weaponNumber = w;
                ws.WeaponName = names[w];
                // Weapons 11 and up cost only gold, 20 per weapon number, with no money price. The
                // others cost 5 gold or 1000 money per number: weapon 3 costs 15 gold or 3000
                // money, and weapon 12 costs 240 gold.
                ws.thisIsGold = w >= 11;
                // Weapons 1, 2 and 9 are marked as handguns.
                ws.handgun = w == 1 || w == 2 || w == 9;
                ws._Gold = ws.thisIsGold ? 20 * w : 5 * w;
                ws._Money = ws.thisIsGold ? 0 : 1000 * w;
                // Every weapon gets 5 upgrades. Its four step arrays are copied from
                // GamePrefsPrefab.Steps(w).
                ws.MaxUpgrades = 5;
                ws.c2step = steps.c2step;
                ws.c3step = steps.c3step;
                ws.c4step = steps.c4step;
                ws.c5step = steps.c5step;
                ws.Tittle = SceneKit.Text("Title", e.transform);
                // The price panel: a tap on it buys with gold, as its gold button does.
                var buy = SceneKit.Button("BuyPanelButton", e.transform, null, ws._BuyForGold);
                // The buy button's BuyArmoryPanel holds the gold and money buttons with their
                // price texts. The equip button gets its own BuyArmoryPanel holding only
                // equipButton.
                var bp = buy.gameObject.AddComponent<BuyArmoryPanel>();
                bp.goldButton = SceneKit.Button("BuyForGold", buy.transform);
                bp.goldPrice = SceneKit.Text("Price", bp.goldButton.transform);
                bp.moneyButton = SceneKit.Button("BuyForMoney", buy.transform);
                bp.moneyPrice = SceneKit.Text("Price", bp.moneyButton.transform);
                var equip = SceneKit.Button("EquipPanelButton", e.transform, "Equip");
                equip.gameObject.AddComponent<BuyArmoryPanel>().equipButton = equip;
                ws.BuyPanelButton = buy.gameObject;
                ws.EquipPanelButton = equip.gameObject;
                ws.underPwrd = SceneKit.Inactive(SceneKit.UI("UnderPowered", e.transform));
                ws.ParticleUpgrade = SceneKit.Inactive(SceneKit.UI("ParticleUpgrade", e.transform));
                // Every entry points at the same confirmation dialog, stats panel, buy panels and
                // upgrade dialog, so these objects are state shared across weapons.
                ws.BuyConfirmation = confirm;
                ws.StatsPanel = statsGo;
                ws.buyGold = buyGold;
                ws.moneyBuy = buyMoney;
                ws.UpgradeConfirm = uc;
                ws.upgradeDamage = upgradeDamage;
                ws.goldUpgradeB = goldUp.gameObject;
                ws.moneyUpgradeB = moneyUp.gameObject;
                ws.UpgradePriceGold = priceGold;
                ws.UpgradePriceMoney = priceMoney;
                entries[w] = e;
                setups[w - 1] = ws;
                // Only weapon 1's entry starts shown. Its picker button, labelled with the weapon
                // name, first activates the entry, then calls SwitchSecundary(BackupWeapon) on
                // every setup. setups is captured as a whole, so by click time it also holds
                // entries created after that button.
                if (w > 1) SceneKit.Inactive(e);
                // A weapon's icon shows its entry and hides the others.
                SceneKit.Button("Select" + w, pick, names[w], () => e.SetActive(true), () => { foreach (var x in setups) x.SwitchSecundary(weaponSetup.BackupWeapon); });
            }
            return entries;
        }

        static void WeaponList(Transform canvas, Transform open)
        {
            // Builds a preview player holding the first four weapons, a stats block with action
            // buttons, and list buttons for weapons 1 to 3.
            var list = Panel("WeaponList", canvas, open).transform;
            var names = GamePrefsPrefab.WeaponNames;
            var player = SceneKit.Obj("PlayerPreview", list, typeof(PlayerWeapons)).GetComponent<PlayerWeapons>();
            player.weaponOrder = new GameObject[4];
            // initialvalues is loaded from Resources and parsed by csvReader. Row i supplies
            // InitialWeaponDamage for weapon i, converted with Convert.ToSingle.
            var damage = csvReader.Read(((TextAsset)Resources.Load("initialvalues")).text);
            for (int i = 0; i < player.weaponOrder.Length; i++)
            {
                var wb = SceneKit.Obj(names[i], player.transform, typeof(WeaponBehavior)).GetComponent<WeaponBehavior>();
                wb.weaponNumber = i;
                // Only weapon 1 starts owned.
                wb.haveWeapon = i == 1;
                // Each weapon's stats as set in its inspector: damage from initialvalues, the rest from its first upgrade step.
                var steps = GamePrefsPrefab.Steps(i);
                // The next line takes element 0 of each step array: fire rate from c2step, clip
                // size from c3step, reload time from c4step and range from c5step.
                wb.damage = System.Convert.ToSingle(damage[i]["InitialWeaponDamage"]);
                (wb.fireRate, wb.bulletsPerClip, wb.reloadTime, wb.range) = (steps.c2step[0], steps.c3step[0], steps.c4step[0], steps.c5step[0]);
                player.weaponOrder[i] = wb.gameObject;
            }
            var cam = SceneKit.Obj("WeaponCam", list, typeof(SimpleRotate));
            var stats = SceneKit.UI("ListStats", list).transform;
            // The stats block gets six empty texts, named c1 to c5 and name.
            foreach (var n in new[] { "c1", "c2", "c3", "c4", "c5", "name" }) SceneKit.Text(n, stats);
            var prim = SceneKit.Image("PrimaryIcon", list);
            var img = new Sprite[names.Length];
            // img is indexed by weapon number, and slot 0 stays null. Every list entry shares this
            // array, the primary icon, the stats block, the camera and the player.
            for (int i = 1; i < names.Length; i++) img[i] = SceneKit.Sprite(names[i]);
            var entries = new System.Collections.Generic.List<weponlist>();
            // Weapon 0 has a preview but no list button; the list starts at 1.
            for (int n = 1; n < player.weaponOrder.Length; n++)
            {
                var b = SceneKit.Button("List" + n, list);
                var wl = b.gameObject.AddComponent<weponlist>();
                b.onClick.AddListener(wl.selectWeapon);
                SceneKit.Text("Title", b.transform);
                wl.weaponNum = n;
                wl.WeaponImg = img;
                wl.WeaponImgPrim = prim.gameObject;
                wl.weaponStats = stats.gameObject;
                wl.weaponCamObj = cam;
                wl.PlayerObj = player.gameObject;
                wl.Equiped = SceneKit.Inactive(SceneKit.UI("Equiped", b.transform));
                wl.Owned = SceneKit.UI("Owned", b.transform);
                entries.Add(wl);
            }
            // The stats' buttons act for the selected entry (the first before one is selected).
            weponlist Selected() => entries.Find(e => e.weaponNum == GamePrefs.currentWeaponList) ?? entries[0];
            // Selected runs on each click, not when the button is made. With
            // GamePrefs.currentWeaponList at 2, Buy calls buyWeapon on the second entry. With a
            // value no entry has, such as 0, it falls back to entries[0], weapon 1.
            SceneKit.Button("Buy", stats, "Buy", () => Selected().buyWeapon());
            SceneKit.Button("Upgrade", stats, "Upgrade", () => Selected().upgrade());
            SceneKit.Button("Equip", stats, "Equip", () => Selected().equip());
            SceneKit.Button("EquipBackup", list, "Equip backup", () => Selected().equipBackup());
        }

        static void WeaponTest(Transform canvas, Transform open, GameObject[] entries, GameObject buyGold)
        {
            var go = Panel("WeaponTest", canvas, open, typeof(weaponTest), typeof(countdowntimer));
            var t = go.transform;
            var wt = go.GetComponent<weaponTest>();
            // The offer draws on armory entries 3, 5 and 8 by weapon number, so the weapon names
            // need at least nine entries.
            wt.posibleWeaponsToTest = new[] { entries[3], entries[5], entries[8] };
            wt.textTittle = SceneKit.Text("Title", t);
            wt.currentWeaponName = SceneKit.Text("WeaponName", t);
            wt.currentWeaponImage = SceneKit.Image("WeaponImage", t);
            wt.showStats = SceneKit.UI("TestStats", t);
            wt.buyGold = buyGold;
            SceneKit.Button("ShowOffer", t, "Offer", wt.showStatsss);
            SceneKit.Button("PlayTest", t, "Test it", wt.PlayTestMission);
            var offer = SceneKit.UI("SpecialOffer", t).transform;
            wt.offerName = SceneKit.Text("OfferName", offer);
            wt.offerImage = SceneKit.Image("OfferImage", offer);
            wt.oldPrice = SceneKit.Text("OldPrice", offer);
            wt.newPrice = SceneKit.Text("NewPrice", offer);
            SceneKit.Button("BuyOffer", offer, "Buy", wt.Buy);
            // The special offer starts inactive and is kept as specialOfferPanel. countdowntimer
            // gets the Timer object and its TimeLeft text.
            wt.specialOfferPanel = SceneKit.Inactive(offer.gameObject);
            var cd = go.GetComponent<countdowntimer>();
            cd.objectToDisable = SceneKit.UI("Timer", t);
            cd.timeleft = SceneKit.Text("TimeLeft", cd.objectToDisable.transform);
        }

        static void Items(Transform canvas, Transform open, GameObject confirm, GameObject buyGold, GameObject buyMoney)
        {
            // Builds the slot picker, one entry per item number from 1, the three equip slots and
            // the inventory panel.
            var go = Panel("Items", canvas, open, typeof(inventoryButtons));
            var t = go.transform;
            var ib = go.GetComponent<inventoryButtons>();
            ib.confirmPurchase = confirm;
            ib.MoreGold = buyGold;
            var slotPanel = SceneKit.UI("SlotPanel", t, typeof(slotpanel));
            var sp = slotPanel.GetComponent<slotpanel>();
            // k copies n on each pass because all the lambdas share the for loop's variable.
            // Without k, every button would call equpSave(4) once the loop ends; with it, "Slot 2"
            // calls equpSave(2).
            for (int n = 1; n <= 3; n++) { int k = n; SceneKit.Button("EquipSlot" + n, slotPanel.transform, "Slot " + n, () => sp.equpSave(k)); }
            SceneKit.Inactive(slotPanel);

            var names = GamePrefsPrefab.ItemNames;
            // These tables are indexed by item number, with slot 0 unused, so names.Length may be
            // at most 8. Item 5 costs 3 gold or 1000 money for a quantity of 5. Item 7 costs 5
            // gold or 2000 money for 100, and it is the item marked not equipable.
            int[] gold = { 0, 2, 3, 2, 5, 3, 4, 5 }, money = { 0, 500, 800, 600, 1500, 1000, 1200, 2000 }, quantity = { 0, 1, 1, 1, 1, 5, 3, 100 };
            inventorySetup first = null;
            for (int i = 1; i < names.Length; i++)
            {
                var e = SceneKit.UI("Item" + i, t, typeof(inventorySetup));
                var inv = e.GetComponent<inventorySetup>();
                inv.ThisInventory = i;
                inv._Gold = gold[i];
                inv._Money = money[i];
                inv._Quantity = quantity[i];
                inv.notequipable = i == 7;
                SceneKit.Text("Name", e.transform, names[i]);
                var buy = SceneKit.UI("Buy", e.transform, typeof(BuyArmoryPanel)).GetComponent<BuyArmoryPanel>();
                buy.goldButton = SceneKit.Button("BuyGold", buy.transform);
                buy.goldPrice = SceneKit.Text("Price", buy.goldButton.transform);
                buy.moneyButton = SceneKit.Button("BuyMoney", buy.transform);
                buy.moneyPrice = SceneKit.Text("Price", buy.moneyButton.transform);
                buy.quantityText = SceneKit.Text("Quantity", buy.transform);
                var equip = SceneKit.Button("Equip", e.transform);
                var ep = equip.gameObject.AddComponent<BuyArmoryPanel>();
                ep.equipButton = equip;
                ep.countText = SceneKit.Text("Count", equip.transform);
                inv.GoldPanel = buy.gameObject;
                inv.Equip = equip.gameObject;
                inv.HowMuch = SceneKit.Text("HowMuch", e.transform);
                // Every item entry shares the slot picker and both buy panels.
                inv.slotPanel = slotPanel;
                inv.buyGold = buyGold;
                inv.buyMoney = buyMoney;
                // first keeps the first item's inventorySetup; all three slot toggles report to
                // it.
                first ??= inv;
            }

            // The three slots; a slot's toggle picks where the next equip goes.
            Toggle Slot(int n, out Image image, out Text name, out Text count)
            {
                // Slot 1 starts on. A toggle calls first._slotToUse(n) only when it turns on,
                // never when it turns off.
                var s = SceneKit.Toggle("Slot" + n, t, n == 1);
                image = SceneKit.Image("Image", s.transform);
                name = SceneKit.Text("Name", s.transform);
                count = SceneKit.Text("Quantity", s.transform);
                s.onValueChanged.AddListener(on => { if (on) first._slotToUse(n); });
                return s;
            }
            Slot(1, out ib.Slot1Sprite, out ib.NameSlot1, out ib.quantitySlot1);
            ib.slot2 = Slot(2, out ib.Slot2Sprite, out ib.NameSlot2, out ib.quantitySlot2);
            ib.slot3 = Slot(3, out ib.Slot3Sprite, out ib.NameSlot3, out ib.quantitySlot3);
            // Slots 2 and 3 start non-interactable, and their lock buttons call UnlockSlot2 and
            // UnlockSlot3. Slot 1's toggle itself is not stored; only its image and texts are.
            ib.slot2.interactable = ib.slot3.interactable = false;
            ib.slot2locked = SceneKit.Button("Slot2Locked", t, "Unlock slot 2", ib.UnlockSlot2).gameObject;
            ib.slot3locked = SceneKit.Button("Slot3Locked", t, "Unlock slot 3", ib.UnlockSlot3).gameObject;

            var panel = SceneKit.UI("InventoryPanel", t, typeof(InventoryPanel));
            // closeUI gets one Show object per item name, index 0 included.
            var close = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++) close[i] = SceneKit.UI("Show" + i, panel.transform);
            panel.GetComponent<InventoryPanel>().closeUI = close;
        }

        // The weapon-buy tutorial: its helpers press the armory's buttons by name.
        static void Tutorial(Transform canvas)
        {
            var go = SceneKit.UI("Tutorial", canvas, typeof(tutorial));
            var tu = go.GetComponent<tutorial>();
            var hint = SceneKit.Text("TutorialHint", go.transform, "Open the armory and buy your second weapon");
            hint.gameObject.AddComponent<textType>();
            // tutorialElements runs in this order: the typed hint, the Buy helper, the Equip
            // helper. TutorialDone starts inactive as startpanel, and Skip calls skiptutorial.
            tu.tutorialElements = new[] { hint.gameObject, SceneKit.Button("TutorialBuy", go.transform, "Buy", tu.useBuy).gameObject,
                SceneKit.Button("TutorialEquip", go.transform, "Equip", tu.useEquip).gameObject };
            tu.startpanel = SceneKit.Inactive(SceneKit.UI("TutorialDone", go.transform));
            SceneKit.Button("SkipTutorial", go.transform, "Skip", tu.skiptutorial);
        }
    }
}
