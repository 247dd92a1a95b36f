/*
 * Runs the in-mission consumables (a medical kit, an adrenaline boost and a drone), counted in
 * GamePrefs.InventoryList at indices 1, 3 and 4. Start shows only the inventory children tied to
 * an equipped slot that has stock. _corutinestring starts the kit or adrenaline coroutine by name.
 * Each of those spends one unit, runs a timed effect, then fills a cooldown slider before its
 * button works again. _dron spends a drone, spawns it and starts dronLoop, which tracks
 * dronControl.bullets until the drone is empty.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityStandardAssets.ImageEffects;

public class InventoryControl : MonoBehaviour {

	private PlayerWeapons playweapons;
	private FPSPlayer FPSPlayerComponnent;

	public GameObject SpecialAmmo;
	public Transform inentory;

	public Button HealthButton;
	public GameObject Healthcounter;
	public Text Healthquantity;
	public GameObject Healthslider;
	/// <summary>
	/// Static and public; _adrenaline sets it when the effect starts and clears it when the effect
	/// ends.
	/// </summary>
	public static bool adrenalineOn = false;

	public Button Adrenalin;
	public GameObject Adrenalincounter;
	public Text Adrenalinquantity;
	public GameObject AdrenalinSlider;
	Image invImage ;

	public Text droneText;
	public GameObject DronPrefab;
	public GameObject DronButton;
	public Slider droneAmmoSlider;

	void Start() {

		// Kept only when the count at index 7 is above 1, so a count of exactly 1 still destroys
		// it.
		if(GamePrefs.InventoryList[7]>1){

			SpecialAmmo.SetActive(true);

		}else{
			Destroy(SpecialAmmo.gameObject);
		}
		// i counts children from 1, so the first child stands for item index 1. Example: with
		// inventorySlot2 = 3 and InventoryList[3] = 0, the third child is hidden.
		int i = 0;
		foreach (RectTransform child in inentory.transform){

			i++;
			if(GamePrefs.inventorySlot1==i){
				if(GamePrefs.InventoryList[GamePrefs.inventorySlot1]<1){

					child.gameObject.SetActive(false);

				}else{
					child.gameObject.SetActive(true);
				}
			}
			if(GamePrefs.inventorySlot2==i){
				if(GamePrefs.InventoryList[GamePrefs.inventorySlot2]<1){
					
					child.gameObject.SetActive(false);
					
				}else{
					child.gameObject.SetActive(true);
				}
			}
			if(GamePrefs.inventorySlot3==i){
				if(GamePrefs.InventoryList[GamePrefs.inventorySlot3]<1){
					
					child.gameObject.SetActive(false);
					
				}else{
					child.gameObject.SetActive(true);
				}
			}
			// Children tied to no slot are hidden; an empty slot (0) never matches because i
			// starts at 1.
			if(!(GamePrefs.inventorySlot1==i)&!(GamePrefs.inventorySlot2==i)&!(GamePrefs.inventorySlot3==i)){
				
				child.gameObject.SetActive(false);
				
			}

		}


		FPSPlayerComponnent = GameObject.Find("FPS Player").GetComponent<FPSPlayer> ();
		playweapons = GameObject.Find("FPS Weapons").GetComponent<PlayerWeapons>();

	}
	void OnEnable(){
		Healthquantity.text=GamePrefs.InventoryList[1]+"";
		Healthslider.SetActive(false);
		Adrenalinquantity.text=GamePrefs.InventoryList[3]+"";
		AdrenalinSlider.SetActive(false);
		droneText.text=GamePrefs.InventoryList[4]+"";

	}

	/// <summary>
	/// name must exactly match one of this component's coroutine methods, such as "_medicalBox";
	/// any other name starts nothing.
	/// </summary>
	public void _corutinestring(string name){

		StartCoroutine (name);
	}

	IEnumerator _medicalBox() {

		// duration is the 3 s effect and gracePeriod the 10 s cooldown; both fall by 0.1 per pass.
		float duration = 3.0f;
		float gracePeriod = 10;

		Healthcounter.SetActive(true);
		HealthButton.GetComponent<Button>().interactable=false;

		GamePrefs.InventoryList[1]--;


		GPGinit.incrementQuest("QUEST_ID_PLACEHOLDER_1", 1);


		GPGinit.incrementQuest("QUEST_ID_PLACEHOLDER_2", 1);
		Healthquantity.text=GamePrefs.InventoryList[1]+"";
		HealthButton.GetComponentInChildren<Text>().text=GamePrefs.InventoryList[1]+"";
		FPSPlayerComponnent.hitPoints=FPSPlayerComponnent.maximumHitPoints;
		playweapons.addHealt();
		HUDControl.UPDT=true;
		Camera.main.GetComponent<Grayscale>().enabled=true;

		if(GamePrefs.InventoryList[1]<=0){
			HealthButton.gameObject.SetActive(false);
		}
		// Float steps of 0.1 from 3.0 give about 30 passes; the label shows one decimal, so after
		// the first pass it reads 2.9.
		while (duration > 0)
		{
			FPSPlayerComponnent.goodeMode(true);
			duration -= 0.1f;
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.1f));
			Healthcounter.GetComponent<Text>().text = duration.ToString("F1");
		}

		Healthcounter.GetComponent<Text>().text = string.Empty;
		if(Camera.main.GetComponent<Grayscale>()){
		Camera.main.GetComponent<Grayscale>().enabled=false;
		}
		FPSPlayerComponnent.goodeMode(false);
		Healthcounter.SetActive(false);



		// With no kits left the coroutine ends here and the button stays non-interactable; it was
		// already hidden above.
		if(GamePrefs.InventoryList[1]<1){
			yield break;
		}
		Healthslider.GetComponent<Slider>().maxValue=gracePeriod;
		Healthslider.GetComponent<Slider>().value=0;
		Healthslider.SetActive(true);

		while (gracePeriod > 0)
		{
			// The slider gains what gracePeriod loses, so it nears its maxValue of 10 as the loop
			// ends; WaitForSeconds here follows Time.timeScale.
			Healthslider.GetComponent<Slider>().value=Healthslider.GetComponent<Slider>().value+0.1f;
			gracePeriod -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}


		Healthslider.SetActive(false);

		HealthButton.GetComponent<Button>().interactable=true;
		if(GamePrefs.InventoryList[1]<=0){
			HealthButton.gameObject.SetActive(false);
			Destroy(HealthButton.gameObject);
		}else{
		
		yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(15f));
		HealthButton.GetComponent<Button>().interactable=true;
		}
	}


	IEnumerator _adrenaline() {

		// The sensitivity from before the boost is kept so it can be put back after the 20 s
		// effect; during the effect it is 20 times higher.
		float initSensitivity=GameObject.Find("FPS Camera").GetComponent<SmoothMouseLook>().sensitivity;
		GameObject.Find("FPS Camera").GetComponent<SmoothMouseLook>().sensitivity*=20;
		GamePrefs.InventoryList[3]--;
		Adrenalin.GetComponent<Button>().interactable=false;
		Adrenalinquantity.text=GamePrefs.InventoryList[3]+"";
		FPSPlayerComponnent.allowBulletTime=true;
		FPSPlayerComponnent.bulletTimeSpeed=0.25f;
		FPSPlayerComponnent.bulletTimeActive=true;
		adrenalineOn=true;

		float duration = 20.0f;
		Camera.main.GetComponent<Grayscale>().enabled=true;
		Adrenalincounter.SetActive(true);

		while (duration > 0)
		{

			duration -= 0.1f;
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.1f));
			Adrenalincounter.GetComponent<Text>().text = duration.ToString("F1");
		}

		Adrenalincounter.GetComponent<Text>().text = string.Empty;		
		Adrenalincounter.SetActive(false);
	
		Camera.main.GetComponent<Grayscale>().enabled=false;
		FPSPlayerComponnent.bulletTimeActive=false;
		adrenalineOn=false;
		GameObject.Find("FPS Camera").GetComponent<SmoothMouseLook>().sensitivity=initSensitivity;

		float gracePeriod = 10;
		AdrenalinSlider.GetComponent<Slider>().maxValue=gracePeriod;
		AdrenalinSlider.GetComponent<Slider>().value=0;
		AdrenalinSlider.SetActive(true);
		
		while (gracePeriod > 0)
		{
			AdrenalinSlider.GetComponent<Slider>().value=AdrenalinSlider.GetComponent<Slider>().value+0.1f;
			gracePeriod -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}

		AdrenalinSlider.SetActive(false);
		Adrenalin.interactable=true;
		if(GamePrefs.InventoryList[3]<=0){
			Adrenalin.gameObject.SetActive(false);
			Destroy(Adrenalin.gameObject);
		}else{
		Adrenalin.GetComponent<Button>().interactable=true;
		}
	}

	/// <summary>
	/// Spends one drone and saves the whole list, then spawns the prefab at DronTarget's position
	/// and rotation. The button holding droneAmmoSlider stays disabled until dronLoop enables it
	/// again.
	/// </summary>
	public void _dron(){
		GamePrefs.InventoryList[4]--;
		droneAmmoSlider.GetComponentInParent<Button>().interactable=false;
		PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);

		Transform dronTarget = GameObject.Find("DronTarget").transform;
		GameObject dr1 = Instantiate(DronPrefab, new Vector3(dronTarget.position.x,dronTarget.position.y,dronTarget.position.z), dronTarget.rotation);
		StartCoroutine("dronLoop");
	}

	IEnumerator dronLoop(){

		// Read right after the spawn, since StartCoroutine runs this method up to its first yield
		// before _dron returns.
		droneAmmoSlider.maxValue=dronControl.bullets;
		while(true){
			droneText.text=GamePrefs.InventoryList[4]+"";
			droneAmmoSlider.value=dronControl.bullets;
			yield return new WaitForSeconds(1);

			// When bullets drop below 1, the button hides; if drones remain, it comes back 2 s
			// later with a full slider. The loop ends either way.
			if(dronControl.bullets<1){

				if(GamePrefs.InventoryList[4]<1){
					DronButton.SetActive(false);
				}else{
					DronButton.SetActive(false);

					yield return new WaitForSeconds(2);
					DronButton.SetActive(true);
					droneAmmoSlider.transform.parent.gameObject.SetActive(true);
					droneAmmoSlider.GetComponentInParent<Button>().interactable=true;
					droneAmmoSlider.value=droneAmmoSlider.maxValue;
				}
				yield break;
			}

		}

	}

}
