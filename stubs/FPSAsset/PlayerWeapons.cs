// Stand-in for the first-person controller asset: weapon selection, the grenade throw and the medkit refill.
using System.Collections;
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {
	public GameObject[] weaponOrder;
	public int firstWeapon;
	public int backupWeapon;
	[HideInInspector]
	public WeaponBehavior CurrentWeaponBehaviorComponent;
	const float grenadeDamage = 1000f, grenadeRadius = 6f, grenadeDistance = 12f, grenadeFuse = 2f;
	[HideInInspector]
	public FPSPlayer FPSPlayerComponent;

	void Start () {
		GameObject player = GameObject.Find ("FPS Player");
		if (player) FPSPlayerComponent = player.GetComponent<FPSPlayer> ();
		// The equipped slots and their upgraded stats (saved by the armory) apply to the mission's weapons.
		firstWeapon = GamePrefs.currentWeapon1;
		backupWeapon = GamePrefs.currentWeapon2;
		if (GamePrefs._gameState == GamePrefs.GameState.SniperMission) firstWeapon = 7;
		if (GamePrefs._gameState == GamePrefs.GameState.TestWeapon) firstWeapon = GamePrefs.currentWeaponToTest;
		ApplySavedStats (GamePrefs.currentWeapon1, "");
		ApplySavedStats (GamePrefs.currentWeapon2, "Backup");
		foreach (GameObject w in weaponOrder) {
			if (w) w.SetActive (false);
		}
	}

	void ApplySavedStats (int index, string suffix) {
		if (index < 0 || index >= weaponOrder.Length || !weaponOrder[index]) return;
		WeaponBehavior wb = weaponOrder[index].GetComponent<WeaponBehavior> ();
		if (!wb) return;
		if (PlayerPrefs.HasKey ("_damage" + suffix)) wb.damage = PlayerPrefs.GetFloat ("_damage" + suffix);
		if (PlayerPrefs.HasKey ("_firerate" + suffix)) wb.fireRate = PlayerPrefs.GetFloat ("_firerate" + suffix);
		if (PlayerPrefs.HasKey ("_ammoSlot" + suffix)) wb.bulletsPerClip = PlayerPrefs.GetInt ("_ammoSlot" + suffix);
	}

	public void selectPrimaryWeapon () {
		GamePrefs.backupWeapon = false;
		SelectWeapon (firstWeapon);
	}

	public void selectBackupWeapon () {
		GamePrefs.backupWeapon = true;
		SelectWeapon (backupWeapon);
	}

	void SelectWeapon (int index) {
		for (int i = 0; i < weaponOrder.Length; i++) {
			if (weaponOrder[i]) weaponOrder[i].SetActive (i == index);
		}
		CurrentWeaponBehaviorComponent = index >= 0 && index < weaponOrder.Length && weaponOrder[index] ? weaponOrder[index].GetComponent<WeaponBehavior> () : null;
	}

	// Throws a grenade ahead of the view; after the fuse every living NPC within the radius takes explosion damage.
	public void DropSomething () {
		Camera cam = Camera.main;
		if (cam) StartCoroutine (Grenade (cam.transform.position + cam.transform.forward * grenadeDistance));
	}

	IEnumerator Grenade (Vector3 point) {
		yield return new WaitForSeconds (grenadeFuse);
		foreach (CharacterDamage npc in CharacterDamage.Living ()) {
			Vector3 offset = npc.transform.position - point;
			if (offset.magnitude <= grenadeRadius) npc.ApplyDamage (grenadeDamage, offset, point, transform, true, true);
		}
	}

	// The medkit: the player is healed to full.
	public void addHealt () {
		if (FPSPlayerComponent) FPSPlayerComponent.hitPoints = FPSPlayerComponent.maximumHitPoints;
	}
}
