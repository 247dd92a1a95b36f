/*
 * Controls one shop entry for the item at index ThisInventory in GamePrefs.InventoryList, and its
 * place in the equip slots GamePrefs.inventorySlot1 to 3, where 0 means empty. OnEnable passes the
 * prices to the BuyArmoryPanel on GoldPanel and refreshes the Equip button. The buy methods add
 * stock when the player can pay, save the list, charge the price and may auto-equip; otherwise
 * they open a currency panel. SlotEquip moves the item into one slot and saves it. OnDisable
 * schedules SaveIt two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventorySetup : MonoBehaviour {

	public GameObject slotPanel;
	public GameObject GoldPanel;
	public bool notequipable;
	public int _Gold;
	public int _Money;
	public int _Quantity;
	public GameObject Equip;
	public Text itemNumber;
/// <summary>
/// Index into InventoryList, and also the value a slot holds while this item is equipped.
/// </summary>
public int ThisInventory;
	public GameObject buyGold;
	public GameObject buyMoney;
	int quantity;
	public GameObject LightEff;
	public Text HowMuch;

	void OnEnable(){
		GoldPanel.GetComponent<BuyArmoryPanel> ().setupBuyButton (_Money, _Gold,_Quantity, 1,gameObject);
		setupButtons ();
	}


	void setupButtons(){
		// Equip shows only for an item that has stock and sits in no slot.
		if (GamePrefs.inventorySlot1 == ThisInventory ||GamePrefs.inventorySlot2 == ThisInventory ||GamePrefs.inventorySlot3 == ThisInventory) {

			Equip.SetActive(false);


		} else {

			if(GamePrefs.InventoryList[ThisInventory]!=0){
			
			Equip.SetActive(true);
			
		} else  {

			Equip.SetActive(false);

			}
	
	}


		// notequipable overrides the branch above: Equip stays hidden and HowMuch, if set, shows
		// the count instead.
		if (notequipable) {
		
			Equip.SetActive(false);
			if(HowMuch){

				HowMuch.text="In inventory: "+GamePrefs.InventoryList[ThisInventory] + " ";
			}
		}

		Equip.GetComponent<BuyArmoryPanel> ().reffEquip (gameObject, GamePrefs.InventoryList[ThisInventory]);

	}
	public void _BuyForGold(int quant){

		// The whole _Gold price is checked and charged once, while quant units are added. Example:
		// _Gold = 50 and quant = 5 add 5 items for 50 gold.
		if (GamePrefs.gold >= _Gold) {

			GamePrefs.InventoryList[ThisInventory]=GamePrefs.InventoryList[ThisInventory]+quant;
			PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);

			GamePrefs.gold-=_Gold;
			if(!notequipable){
			// Auto-equips a new item into the first empty (0) unlocked slot; with none, it stays
			// unequipped.
			if (!(GamePrefs.inventorySlot1 == ThisInventory) & !(GamePrefs.inventorySlot2 == ThisInventory) & !(GamePrefs.inventorySlot3 == ThisInventory)) {

				if(GamePrefs.inventorySlot1==0){
					SlotEquip(1);

				}
				else if(GamePrefs.inventorySlot2==0 && GameSettings.slot2Unlock){
					SlotEquip(2);
					
				}
				else if(GamePrefs.inventorySlot3==0 && GameSettings.slot3Unlock){
					SlotEquip(3);
					
				}



			}

			}

		} else {
		
			buyGold.SetActive (true);
		}
		setupButtons ();
	}

	/// <summary>
	/// Same flow as _BuyForGold, using money, _Money and buyMoney.
	/// </summary>
	public void _BuyForMoney(int quant){

		if (GamePrefs.money >= _Money) {
			
			GamePrefs.InventoryList[ThisInventory]=GamePrefs.InventoryList[ThisInventory]+quant;
			 
			PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);
			Debug.Log (PlayerPrefsX.GetIntArray("InventoryList"));
			Debug.Log (GamePrefs.InventoryList[ThisInventory]+"+++++++++++");

			GamePrefs.money-=_Money;
			if(!notequipable){
			if (!(GamePrefs.inventorySlot1 == ThisInventory) & !(GamePrefs.inventorySlot2 == ThisInventory) & !(GamePrefs.inventorySlot3 == ThisInventory)) {
				
				if(GamePrefs.inventorySlot1==0){
					SlotEquip(1);
					
				}
				else if(GamePrefs.inventorySlot2==0 && GameSettings.slot2Unlock){
					SlotEquip(2);
					
				}
				else if(GamePrefs.inventorySlot3==0 && GameSettings.slot3Unlock){
					SlotEquip(3);
					
				}
				
				
				
			}

			}
		} else {
			
			buyMoney.SetActive (true);
		}
		setupButtons ();

	}

	public void _Equip(int slotNumber){

		slotPanel.GetComponent<slotpanel> ().slotEquipF (slotNumber, gameObject);

		slotPanel.SetActive (true);
	}

	public void _RefEquip(){

		slotPanel.GetComponent<slotpanel> ().slotEquipF (1, gameObject);

		slotPanel.SetActive (true);
		setupButtons ();
	}



	/// <summary>
	/// Static, so every entry shares one chosen slot; _slotToUse sets it and SlotEquip reads it
	/// when snum is below 1.
	/// </summary>
	public static int _slotNumber=1;

	public void _slotToUse(int choseSlotNumber){

		_slotNumber=choseSlotNumber;

	}

	/// <summary>
	/// Clears this item from every slot before setting slot snum, so no item sits in two slots.
	/// The slot panel's -1 means the slot last chosen (_slotNumber).
	/// </summary>
	public void SlotEquip(int snum){

		if (GamePrefs.inventorySlot1 == ThisInventory) {
						
						GamePrefs.inventorySlot1 = 0;
			
		} 
		if (GamePrefs.inventorySlot2 == ThisInventory) {
			
			GamePrefs.inventorySlot2 = 0;
			
		}
		if (GamePrefs.inventorySlot3 == ThisInventory) {
			
			GamePrefs.inventorySlot3 = 0;
			
		}

		
		// An snum above 3 still clears the item from its slots but sets none.
		if (snum < 1) {
			snum = _slotNumber;
		}
		if (snum == 1) {
						
						GamePrefs.inventorySlot1 = ThisInventory;
						PlayerPrefs.SetInt ("inventorySlot1", ThisInventory);
			
		} else if (snum == 2) {
			
			GamePrefs.inventorySlot2 = ThisInventory;
			PlayerPrefs.SetInt ("inventorySlot2", ThisInventory);
			
		} else if (snum == 3) {
						
						GamePrefs.inventorySlot3 = ThisInventory;
						PlayerPrefs.SetInt ("inventorySlot3", ThisInventory);
						
				}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Hides buyGold, reports achievements when counts pass their thresholds, then writes the list
	/// and slot 1 to PlayerPrefs.
	/// </summary>
	void SaveIt(){

		
		Debug.Log ("SAVE");
		buyGold.SetActive(false);
		if(GamePrefs.InventoryList[5]>50){
			
			GPGinit.ReportAchivement (100.0f, "ACHIEVEMENT_ID_PLACEHOLDER_1");
			
		}
		if(GamePrefs.InventoryList[1]>50){
			
			GPGinit.ReportAchivement (100.0f, "ACHIEVEMENT_ID_PLACEHOLDER_2");
			
		}
		if(GamePrefs.InventoryList[7]>10000){
			
			GPGinit.ReportAchivement (100.0f, "ACHIEVEMENT_ID_PLACEHOLDER_3");
			
		}
		if(GamePrefs.InventoryList[5]>100 & GamePrefs.InventoryList[1]>100 &GamePrefs.InventoryList[7]>100 &GamePrefs.InventoryList[5]>100){
			
			GPGinit.ReportAchivement (100.0f, "ACHIEVEMENT_ID_PLACEHOLDER_4");
			
			
		}
		PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);
		PlayerPrefs.SetInt ("inventorySlot1", GamePrefs.inventorySlot1);
	}
	void OnDisable(){
		// Runs SaveIt two seconds after the entry is disabled.
		Invoke("SaveIt",2);
	
	
		
	}
}
