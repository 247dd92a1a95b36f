/*
 * Runs one weapon's entry in an armory screen. On enable it decides whether the weapon is owned,
 * shows either a buy or an equip button, and sends its stats to a stats panel. Purchases open a
 * shared confirmation dialog with this object as sender; the confirmed methods then charge
 * GamePrefs gold or money and equip the weapon. Upgrades are priced in _Upgrade, paid in
 * _UpgradeForMoney or _UpgradeForGold, and applied a tenth of a second later by UpgradeNow. Equip
 * and destroy write the weapon's stats into PlayerPrefs under primary or backup keys.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class weaponSetup : MonoBehaviour {



    public GameObject BuyConfirmation;

    public string WeaponName;
    /// <summary>
    /// Static, so every weapon entry shares it. When true, equipping fills the second slot instead
    /// of the first.
    /// </summary>
    public static bool BackupWeapon;
    public int weaponNumber;
	public bool weaponBought;
	public bool thisIsGold;
	public bool handgun;
	
	public int _Gold;
	public int _Money;
	public Text Tittle;
	public GameObject BuyPanelButton;
	public GameObject EquipPanelButton;
	public GameObject StatsPanel;
	public GameObject ParticleUpgrade;

    public GameObject buyGold;
	public GameObject UpgradeConfirm;
	string boughtPrefKey;
	public Button upgradeDamage;

    /// <summary>
    /// Cap for the global tech level. upgradeCount1 is clamped to this value.
    /// </summary>
    public int MaxUpgrades;


    public float c1step;
    /// <summary>
    /// Per-level stat tables indexed by upgradeCount2 to upgradeCount5. Each table needs an entry
    /// for every level that can be reached, because SendStats, _EquipWeapon and OnDestroy index
    /// them directly.
    /// </summary>
    public float[] c2step;
    public int[] c3step;
    public float[] c4step;
    public float[] c5step;
	GameObject BarParent;

    public int upgradeCount1;
	public int upgradeCount2;
	public int upgradeCount3;
	public int upgradeCount4;
	public int upgradeCount5;
	public int upgradePrice;
	public GameObject underPwrd;
    /// <summary>
    /// Which upgrade the open dialog is for (1 to 5). It is set by _Upgrade and read later by
    /// UpgradeNow.
    /// </summary>
    int currentUpgradeProcess;
    public GameObject moneyBuy;
    public GameObject goldUpgradeB;
    public GameObject moneyUpgradeB;
    public Text UpgradePriceMoney;
    public Text UpgradePriceGold;
    /// <summary>
    /// Prices chosen by _Upgrade and charged by the two pay methods, which replace their own
    /// arguments with these values.
    /// </summary>
    int moneyUpgrade;
    int goldUpgrade;


    void Awake(){
		boughtPrefKey="wpBought"+weaponNumber;

        // Saved levels are looked up by weaponNumber, so each entry's serialized weaponNumber must
        // fit these arrays.
        upgradeCount1 = GamePrefs.WeaponUpgrades1[weaponNumber];
        upgradeCount2 = GamePrefs.WeaponUpgrades2[weaponNumber];
        upgradeCount3 = GamePrefs.WeaponUpgrades3[weaponNumber];
        upgradeCount4 = GamePrefs.WeaponUpgrades4[weaponNumber];
        upgradeCount5 = GamePrefs.WeaponUpgrades5[weaponNumber];
	}
	
	
	void OnEnable(){
        // Marks this entry as the one currently shown; SwitchSecundary compares each entry against
        // it.
        GamePrefs.currentWeaponList = weaponNumber;




     
        BuyPanelButton.GetComponent<BuyArmoryPanel>().setupBuyButton(_Money,_Gold,1,1,this.gameObject);
    EquipPanelButton.GetComponent<BuyArmoryPanel>().equipWeaponButton(weaponNumber,this.gameObject);
    Tittle.text = WeaponName;

		
		weaponBought=false;
	
		// Ownership is OR-ed from several sources: saved purchases, the global unlock counters for
		// gold or non-gold weapons, weapon 7 in the sniper mission, and weapon 10 in world4. The
		// single & evaluates both sides but gives the same result as && for bools.
		if(GamePrefs.OwnedWeapons[weaponNumber]){
		weaponBought=true;
		}
	
		if(GamePrefs.unlockedNonGold>=1 & !thisIsGold){
		weaponBought=true;//UNLOCK WEAPONS
		}
		
		if(GamePrefs.unlockedGoldOnly>=1 & thisIsGold){
		weaponBought=true;//UNLOCK GOLD WEAPONS
		}
		
		if(GamePrefs._gameState==GamePrefs.GameState.SniperMission & weaponNumber==7){
		weaponBought=true;
		}

        if (GamePrefs._gameState == GamePrefs.GameState.world4 & weaponNumber == 10)
        {
            weaponBought = true;
        }

        GameSettings gameSettings = GameObject.Find("_GamePrefs").GetComponent <GameSettings>();
        // Base damage for this weapon. OnDestroy multiplies it by the tech multiplier once per
        // level.
        c1step = gameSettings.c1Stepcalc(weaponNumber, 0);
      

        if (weaponBought){
           
            EquipPanelButton.SetActive(true);
            BuyPanelButton.SetActive(false);
           
        }else{
            EquipPanelButton.SetActive(false);
            BuyPanelButton.SetActive(true);
        }

        // An equipped weapon hides its equip button, except in the first slot during the sniper
        // mission. The later check hides it again there for weapon 7, and that later check wins.
        if (GamePrefs.currentWeapon1 == weaponNumber)
        {
            EquipPanelButton.SetActive(false);
            if (GamePrefs._gameState == GamePrefs.GameState.SniperMission)
            {
                EquipPanelButton.SetActive(true);
            }
            
        }

        if (GamePrefs.currentWeapon2 == weaponNumber)
        {
           EquipPanelButton.SetActive(false); 
        }


		// Tech level is global, so upgradeCount1 replaces the per-weapon value loaded in Awake
		// with GamePrefs.techLevel capped at MaxUpgrades. Example: MaxUpgrades 4 and techLevel 6
		// give 4 and a disabled upgrade button.
		if (GamePrefs.techLevel >= MaxUpgrades)
            {
            upgradeDamage.interactable = false;
            upgradeCount1 = MaxUpgrades;
            }
            else
            {
            upgradeDamage.interactable = true;
            upgradeCount1 = GamePrefs.techLevel;
            }
		
		
		if(GamePrefs._gameState==GamePrefs.GameState.SniperMission & weaponNumber==7){
		EquipPanelButton.SetActive(false);
		}

        SendStats();
    }
	
    void SendStats()
    {//Set Damage

        // Damage is passed as the raw tech level, while the other four stats are looked up in the
        // step tables.
        float _d = upgradeCount1;

        //set c2step[], use 2 upgradecount2
        float _f = c2step[upgradeCount2];


        //set 3
        //ammo
        float _r= c3step[upgradeCount3];


        //set 4
        //miliatry grade
        float _m = c4step[upgradeCount4];


        //set5
        //preceision
        float _p = c5step[upgradeCount5];

        StatsPanel.GetComponent<WeaponStats>().setupStats(_d, _f, _r, _m, _p, this.gameObject, weaponBought,MaxUpgrades);
     
        StartCoroutine("Underpow");
    }


    IEnumerator Underpow()
    {
        underPwrd.SetActive(false);

        float dmgZombie = GameSettings.ZombieHitpoints(200, 1);

        GameSettings gameSettings = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        float dmgWep = gameSettings.c1Stepcalc(weaponNumber, 0);

        // After the first mission, a weapon below tech level 3 flashes the underpowered marker
        // twice, a quarter second off and a quarter second on, and leaves it visible.
        if (GamePrefs.currentMission > 1&upgradeCount1<3)
        {
            
            for (int i = 2; i > 0; i--)
            {
                underPwrd.SetActive(false);
                yield return new WaitForSeconds(0.25f);
                underPwrd.SetActive(true);
                yield return new WaitForSeconds(0.25f);
            }
        }
        else {
            underPwrd.SetActive(false);
            StopCoroutine("Underpow");
        }
    }



    //NEW METHODS OF BUY



    public void _BuyForGold(){
        // Fills the shared dialog with this weapon as sender and the gold price in its text before
        // showing it.
        BuyConfirmation.GetComponent<BuyConfirmation>().typeOfBuy = 1;
        BuyConfirmation.GetComponent<BuyConfirmation>().curency = 1;//1 is gold
        BuyConfirmation.GetComponent<BuyConfirmation>().senderObject = this.gameObject;
        BuyConfirmation.GetComponent<BuyConfirmation>().displayTxt = "Purchase " + WeaponName + " for " + _Gold.ToString() + " ";
        BuyConfirmation.SetActive(true);
    }
   public void _BuyForGoldConfirmed()
    {
        
		//set prefs for buying weapon
		
		if(weaponBought){
		return;
		}
		
		if(GamePrefs.gold>=_Gold){
		
			weaponBought=true;		
			GamePrefs.OwnedWeapons[weaponNumber]=true;
						// Ownership is stored immediately, ahead of the full savePrefs call below.
						PlayerPrefsX.SetBoolArray ("OwnedWeapons",GamePrefs.OwnedWeapons);
			GamePrefs.gold -=_Gold;
		
		Debug.Log(GamePrefs.gold);
		
		// On success the buy button gives way to equip, and the weapon is equipped at once, which
		// writes its stats to PlayerPrefs.
		BuyPanelButton.SetActive(false);
		EquipPanelButton.SetActive(true);
			
			
            GamePrefs.savePrefs();
            GameObject.Find("FACEBOOK").GetComponent<getScores>().savescoresbtn(true);
		_EquipWeapon();

        StartCoroutine("BuyEffect");

        }
        else
        {
            // In tutorial mode, while weapon 2 is not owned, the price is granted and the purchase
            // retried. The retry succeeds because gold now covers the price. Example: gold 3 and
            // price 10 becomes 13, then 3 again after the purchase.
            if(GamePrefs.tutorialMode&!GamePrefs.OwnedWeapons[2]){
            GamePrefs.gold += _Gold;
            _BuyForGoldConfirmed();
        }
            else{
		buyGold.SetActive(true);
        }
        }
    }




    public void _BuyForMoney()
    {
        BuyConfirmation.GetComponent<BuyConfirmation>().typeOfBuy = 1;
        BuyConfirmation.GetComponent<BuyConfirmation>().curency = 2;//2 is money
        BuyConfirmation.GetComponent<BuyConfirmation>().senderObject = this.gameObject;
        // Same dialog setup as the gold path, with the money price formatted with group
        // separators.
        BuyConfirmation.GetComponent<BuyConfirmation>().displayTxt = "Purchase " + WeaponName + " for " + _Money.ToString("N") + " ";
        BuyConfirmation.SetActive(true);
       
    }

   public void _BuyForMoneyConfirmed()
    {
		//set prefs for buying weapon
		
		if(GamePrefs.money>=_Money){
			weaponBought=true;		
			GamePrefs.OwnedWeapons[weaponNumber]=true;
						PlayerPrefsX.SetBoolArray ("OwnedWeapons",GamePrefs.OwnedWeapons);
			GamePrefs.money -=_Money;	
		
		BuyPanelButton.SetActive(false);
		EquipPanelButton.SetActive(true);
		
        GamePrefs.savePrefs();
		_EquipWeapon();
            GameObject.Find("FACEBOOK").GetComponent<getScores>().savescoresbtn(true);
            StartCoroutine ("BuyEffect");
        }
		else{
		moneyBuy .SetActive(true);
		}
		
    }
	
	
	public void _EquipWeapon(){//each weapon will have a different weapon number in the bar

       
		EquipPanelButton.SetActive(false);
	    
	
	
       // The slot is chosen from scene state: if an object named PrimaryBlink exists, the primary
       // slot is filled, otherwise the backup. The sniper mission always uses the backup.
       if (GameObject.Find("PrimaryBlink"))
       {
            BackupWeapon = false;
       }else
        {
            BackupWeapon = true;
        }
        if (GamePrefs._gameState == GamePrefs.GameState.SniperMission) {
            BackupWeapon = true; }

	
		if(!BackupWeapon){
        GamePrefs.currentWeapon1 = weaponNumber;
			PlayerPrefs.SetInt ("damage",weaponNumber);

            // Damage grows 1.5 times per tech level: level 0 gives 100 and level 2 gives 225.
            float _d = 100f * Mathf.Pow(1.5f, upgradeCount1);

            PlayerPrefs.SetFloat("_damage", _d);
        
		PlayerPrefs.SetInt ("_ammoSlot", c3step[upgradeCount3]);
		PlayerPrefs.SetFloat ("_military", c4step[upgradeCount4]);
		PlayerPrefs.SetFloat ("_precission", c5step[upgradeCount5]);
		PlayerPrefs.SetInt ("currentWeapon1",weaponNumber);

        }
		else{ 
        // The backup slot writes the same stats under Backup keys but leaves the damage key
        // untouched.
        GamePrefs.currentWeapon2 = weaponNumber;

        float _d = 100f * Mathf.Pow(1.5f, upgradeCount1);
       

        PlayerPrefs.SetFloat("_damageBackup", _d);

        PlayerPrefs.SetInt("_ammoSlotBackup", c3step[upgradeCount3]);
        PlayerPrefs.SetFloat("_militaryBackup", c4step[upgradeCount4]);
        PlayerPrefs.SetFloat("_precissionBackup", c5step[upgradeCount5]);
        PlayerPrefs.SetInt("currentWeapon2", weaponNumber);
	
		}
		SendStats();

        StartCoroutine ("EquipEffect");
    }
	
	public void _Upgrade(int weaponUpgradeINT){
        Button moneyb = moneyUpgradeB.GetComponent<Button>();
        Button goldb = goldUpgradeB.GetComponent<Button>();

        // Stored so that UpgradeNow, which runs after payment, knows which stat to raise.
        currentUpgradeProcess = weaponUpgradeINT;
        UpgradeConfirm.SetActive(true);

        if (currentUpgradeProcess == 1)
        {
            UpgradeConfirm.GetComponentInChildren<Text>().text = "Upgrade Tech level?";
            // Tech price is 100 * 1.3^(level+3), rounded down to a multiple of 50. Level 0: 219.7
            // becomes 200. Level 2: 371.3 becomes 350. The gold price is always 10.
            float _m = 100 * Mathf.Pow(1.3f, (upgradeCount1+3));
            _m = ((int)_m / 50) * 50;
            moneyUpgrade = (int)_m;
            goldUpgrade = 10;

            UpgradePriceMoney.text = _m.ToString("N");
            UpgradePriceGold.text = goldUpgrade.ToString();
            goldUpgradeB.SetActive(true);
            moneyUpgradeB.SetActive(true);
        }

        // Speed, magazine, military grade and precision share one price ladder: 5000 money at
        // level 0, 50 gold at level 1, and 200 gold at level 2, with only the matching currency
        // button shown. At higher levels neither the buttons nor the stored prices change, so the
        // values from the previous call remain.
        if (currentUpgradeProcess == 2)
        {
            UpgradeConfirm.GetComponentInChildren<Text>().text = "Upgrade Speed?";
            if (upgradeCount2 == 0) { goldUpgradeB.SetActive(false);
                moneyUpgradeB.SetActive(true);
                moneyUpgrade = 5000;
                UpgradePriceMoney.text = 5000.ToString("N"); }
            if (upgradeCount2 == 1) { goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "50";
                goldUpgrade = 50;
            }
            if (upgradeCount2 == 2) {
                goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "200";
                goldUpgrade = 200;
            }

        }

        if (currentUpgradeProcess == 3)
        {
            UpgradeConfirm.GetComponentInChildren<Text>().text = "Upgrade Magazine size?";
            if (upgradeCount3 == 0) { goldUpgradeB.SetActive(false);
                moneyUpgradeB.SetActive(true);
                moneyUpgrade = 5000;
                UpgradePriceMoney.text = 5000.ToString("N");
            }
            if (upgradeCount3 == 1) { goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "50";
                goldUpgrade = 50;
            }
            if (upgradeCount3 == 2) {
                goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "200";
                goldUpgrade = 200;
            }

        }

        if (currentUpgradeProcess == 4)
        {
            UpgradeConfirm.GetComponentInChildren<Text>().text = "Upgrade Military grade?";
            if (upgradeCount4 == 0) { goldUpgradeB.SetActive(false);
                moneyUpgradeB.SetActive(true);
                moneyUpgrade = 5000;
                UpgradePriceMoney.text = 5000.ToString("N");
            }
            if (upgradeCount4 == 1) { goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "50";
                goldUpgrade = 50;
            }
            if (upgradeCount4 == 2) {
                goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "200";
                goldUpgrade = 200;
            }

        }

        if (currentUpgradeProcess == 5)
        {
            UpgradeConfirm.GetComponentInChildren<Text>().text = "Upgrade Precision?";
            if (upgradeCount5 == 0) { goldUpgradeB.SetActive(false);
                moneyUpgradeB.SetActive(true);
                moneyUpgrade = 5000;
                UpgradePriceMoney.text = 5000.ToString("N");
            }
            if (upgradeCount5 == 1) { goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "50";
                goldUpgrade = 50;
            }
            if (upgradeCount5 == 2) {
                goldUpgradeB.SetActive(true);
                moneyUpgradeB.SetActive(false);
                UpgradePriceGold.text = "200";
                goldUpgrade = 200;
            }

        }

        // Values 6 and 0 change only the dialog text and set no price.
        if (currentUpgradeProcess == 6)
        {
            UpgradeConfirm.GetComponentInChildren<Text>().text = "ERROR";
           

        }

        if (currentUpgradeProcess == 0)
        {
            UpgradeConfirm.GetComponentInChildren<Text>().text = "NULL ERROR";
          

        }

        UpgradeConfirm.SetActive(true);

    }

    public void _UpgradeForMoney(int Money)
    {
        // The argument is replaced by moneyUpgrade, so _Upgrade must have run first to set the
        // right price.
        Money = moneyUpgrade;
        if (GamePrefs.money >= Money){
            UpgradeConfirm.SetActive(false);
            // Money is taken now; the level rises 0.1 seconds later in UpgradeNow.
            GamePrefs.money -=Money;
			StartCoroutine("UpgradeNow");
		}
		else{
		moneyBuy .SetActive(true);
		}
    }




    public void _UpgradeForGold(int Gold)
    {
        // Same flow as the money path, charged with goldUpgrade instead.
        Gold = goldUpgrade;
        if (GamePrefs.gold>=Gold){
            UpgradeConfirm.SetActive(false);
           GamePrefs.gold-=Gold;
        StartCoroutine("UpgradeNow");
        }else{
            buyGold.SetActive(true);
        }
    }

    IEnumerator UpgradeNow()
    {
        StartCoroutine("specialFunction");

        // currentUpgradeProcess is read after this delay, so another _Upgrade call during the wait
        // changes which stat is raised.
        yield return new WaitForSeconds(0.1f);
		if(currentUpgradeProcess==1){
			// Tech level is global, but the clamped count is still saved per weapon. Example:
			// MaxUpgrades 5 and techLevel 4 becomes 5, which disables the button and sets the
			// count to 5.
			GamePrefs.techLevel++;

                if (GamePrefs.techLevel >= MaxUpgrades)
                {
                    upgradeDamage.interactable = false;
                    upgradeCount1 = MaxUpgrades;
                }
                else
                {
                    upgradeDamage.interactable = true;
                    upgradeCount1 = GamePrefs.techLevel;
                }
            GamePrefs.WeaponUpgrades1[weaponNumber] = upgradeCount1;
            PlayerPrefsX.SetIntArray("WeaponUpgrades1", GamePrefs.WeaponUpgrades1);
        }
        if (currentUpgradeProcess == 2)
        {
            // Levels 2 to 5 are per weapon and have no cap here. The next SendStats indexes the
            // step table with the new level.
            upgradeCount2++;
            GamePrefs.WeaponUpgrades2[weaponNumber] = upgradeCount2;
            Debug.Log(upgradeCount2+"+++++"+GamePrefs.WeaponUpgrades2[weaponNumber]);
            PlayerPrefsX.SetIntArray("WeaponUpgrades2", GamePrefs.WeaponUpgrades2);
        }
        if (currentUpgradeProcess == 3)
        {
            upgradeCount3++;
            GamePrefs.WeaponUpgrades3[weaponNumber] = upgradeCount3;
            Debug.Log(upgradeCount3 + "+++++" + GamePrefs.WeaponUpgrades3[weaponNumber]);
            PlayerPrefsX.SetIntArray("WeaponUpgrades3", GamePrefs.WeaponUpgrades3);
        }
        if (currentUpgradeProcess == 4)
        {
            upgradeCount4++;
            GamePrefs.WeaponUpgrades4[weaponNumber] = upgradeCount4;
            PlayerPrefsX.SetIntArray("WeaponUpgrades4", GamePrefs.WeaponUpgrades4);
        }
        if (currentUpgradeProcess == 5)
        {
            upgradeCount5++;
            GamePrefs.WeaponUpgrades5[weaponNumber] = upgradeCount5;
            PlayerPrefsX.SetIntArray("WeaponUpgrades5", GamePrefs.WeaponUpgrades5);
        }

		
       // Saves everything and redraws the stats panel with the new level.
       GamePrefs.savePrefs();
		SendStats();
        

    }

    IEnumerator specialFunction()
    {
        yield break;


    }








    IEnumerator EquipEffect()
    {


        yield break;

    }

    IEnumerator NormalEffect()
    {

        yield break;
			
			   
    }
	
	    IEnumerator BuyEffect()
    {
	// Shows the particle effect 0.2 seconds after a purchase; nothing here hides it again.
	yield return new WaitForSeconds(0.2f);
ParticleUpgrade.SetActive(true);
			  
    }
    
    
    



    void OnDestroy()
    {
		PlayerPrefs.SetInt("techlevel",GamePrefs.techLevel);
		
	

        // Stats are written again for whichever slot holds this weapon, possibly both. Damage here
        // is c1step multiplied by techmultiplier once per level, which replaces the 100 times 1.5
        // value from _EquipWeapon. Fire rate is written only here.
        if (GamePrefs.currentWeapon1 == weaponNumber)
        {


            
            GamePrefs.handgun1 = handgun;
            

            float _d = c1step * Mathf.Pow(GameSettings.techmultiplier, upgradeCount1);

		PlayerPrefs.SetFloat ("_damage",_d );

            float _f = c2step[upgradeCount2];
            PlayerPrefs.SetFloat("_firerate", _f);

        PlayerPrefs.SetInt ("_ammoSlot", c3step[upgradeCount3]);
		PlayerPrefs.SetFloat ("_military", c4step[upgradeCount4]);
		PlayerPrefs.SetFloat ("_precission", c5step[upgradeCount5]);
		}
		
		
		if(GamePrefs.currentWeapon2 == weaponNumber){
			
			GamePrefs.handgun2 = handgun;

            

            float _d = c1step * Mathf.Pow(GameSettings.techmultiplier, upgradeCount1);

            PlayerPrefs.SetFloat ("_damageBackup",_d);

            float _f = c2step[upgradeCount2];
            PlayerPrefs.SetFloat("_firerateBackup", _f);
            PlayerPrefs.SetInt ("_ammoSlotBackup", c3step[upgradeCount3]);
			PlayerPrefs.SetFloat ("_militaryBackup", c4step[upgradeCount4]);
			PlayerPrefs.SetFloat ("_precissionBackup", c5step[upgradeCount5]);
		        // In world4 the backup weapon is not saved as currentWeapon2.
		        if (GamePrefs._gameState != GamePrefs.GameState.world4)
            { 
			PlayerPrefs.SetInt ("currentWeapon2",weaponNumber);
		        }
		}
        // Every weapon's upgrade arrays are saved, not just this one's.
        PlayerPrefsX.SetIntArray("WeaponUpgrades1", GamePrefs.WeaponUpgrades1);
        PlayerPrefsX.SetIntArray("WeaponUpgrades2", GamePrefs.WeaponUpgrades2);
        PlayerPrefsX.SetIntArray("WeaponUpgrades3", GamePrefs.WeaponUpgrades3);
        PlayerPrefsX.SetIntArray("WeaponUpgrades4", GamePrefs.WeaponUpgrades4);
        PlayerPrefsX.SetIntArray("WeaponUpgrades5", GamePrefs.WeaponUpgrades5);

        // Achievements are reported when weapons 2, 15 and 16 are all owned, and when weapons 3 to
        // 7, 9 and 11 to 14 are all owned.
        if (
                   (GamePrefs.OwnedWeapons[2])
                && (GamePrefs.OwnedWeapons[15])
                && (GamePrefs.OwnedWeapons[16])
                )
        {
            GPGinit.ReportAchivement(100.0f, "YOUR_ACHIEVEMENT_ID_1");
        }

        if (
            GamePrefs.OwnedWeapons[4] &&
            GamePrefs.OwnedWeapons[3] &&
            GamePrefs.OwnedWeapons[5] &&
            GamePrefs.OwnedWeapons[6] &&
            GamePrefs.OwnedWeapons[7] &&
            GamePrefs.OwnedWeapons[9] &&
            GamePrefs.OwnedWeapons[11] &&
            GamePrefs.OwnedWeapons[12] &&
            GamePrefs.OwnedWeapons[13] &&
            GamePrefs.OwnedWeapons[14]

            )
        {
            GPGinit.ReportAchivement(100.0f, "YOUR_ACHIEVEMENT_ID_2");
        }


    }
	
	
	public void SwitchSecundary(bool backup){
	if(backup){
	BackupWeapon=true;
	}else{
		BackupWeapon=false;

	}
	
	// Only the entry enabled last, whose number matches currentWeaponList, stays active; every
	// other entry that receives this call hides itself.
	if(GamePrefs.currentWeaponList!=weaponNumber){
	this.gameObject.SetActive(false);
	}
	else{
		this.gameObject.SetActive(true);
	}
	}
	
	
}
