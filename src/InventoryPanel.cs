/*
 * Hides every closeUI object, then shows the one indexed by GamePrefs.inventorySlot1.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanel : MonoBehaviour {

	public GameObject[] closeUI;

	void OnEnable(){
		foreach(GameObject child in closeUI){

			child.SetActive(false);


		}

		closeUI[GamePrefs.inventorySlot1].SetActive(true) ;
	}
}
