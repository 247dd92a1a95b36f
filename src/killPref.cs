/*
 * Spawning raises HUDControl.multiKill and flags a HUD refresh; disablePref lowers it, not below
 * zero, then destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class killPref : MonoBehaviour {
	public Text textk;
	// Use this for initialization
	void Start () {

		HUDControl.multiKill++;
		HUDControl.UPDT=true;
		textk.text="Total zombies killed: "+GamePrefs.EnemiesKilledLastMission;
	}

	void disablePref(){

		if(HUDControl.multiKill>0){
			HUDControl.multiKill--;

		}
		Destroy(gameObject);
	}

}
