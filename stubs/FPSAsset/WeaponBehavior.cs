// Stand-in for the first-person controller asset: a weapon that fires along the view while the player lives, sounds its
// shot through the game's audio pool, reloads and counts shots and hits.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {
	public int weaponNumber;
	public bool haveWeapon;
	public float damage = 30f;
	public float fireRate = 0.2f;
	public int bulletsPerClip = 30;
	public float reloadTime = 1.5f;
	public float range = 100f;
	public AudioClip fireSnd;
	int bulletsLeft = -1;
	float nextFire, reloadEnd = -1f;
	const float partRadius = 0.3f, bodyRadius = 0.4f, bodyHeight = 1.8f;

	void Update () {
		PlayerWeapons weapons = GetComponentInParent<PlayerWeapons> ();
		InputControl input = weapons && weapons.FPSPlayerComponent ? weapons.FPSPlayerComponent.GetComponent<InputControl> () : null;
		Camera cam = Camera.main;
		if (!input || !cam || weapons.FPSPlayerComponent.hitPoints <= 0f) return;
		if (bulletsLeft < 0) bulletsLeft = bulletsPerClip;
		if (reloadEnd >= 0f) {
			if (Time.time < reloadEnd) return;
			reloadEnd = -1f;
			bulletsLeft = bulletsPerClip;
		}
		if (bulletsLeft <= 0 || input.reloadPress && bulletsLeft < bulletsPerClip) {
			reloadEnd = Time.time + reloadTime;
			return;
		}
		if (Time.time < nextFire) return;
		Vector3 origin = cam.transform.position, dir = cam.transform.forward;
		Collider part;
		CharacterDamage target = FindTarget (origin, dir, out part);
		// With autofire on (the HUD then hides its fire button) the weapon shoots whenever an NPC is in the sights.
		if (!input.fireHold && !(GamePrefs._autofire && target)) return;
		nextFire = Time.time + fireRate;
		bulletsLeft--;
		currentMissionValues.bulletsFiredLastMission++;
		GamePrefs.firedBullets++;
		if (fireSnd && PlayAudioAtPos.instance) PlayAudioAtPos.instance.PlayClipAt (fireSnd, origin, 1f, 0f, 1f);
		float dmg = damage;
		if (GamePrefs._UseSpecialAmmo && GamePrefs.InventoryList[7] > 0) {
			dmg *= 2f;
			if (--GamePrefs.InventoryList[7] < 1) GamePrefs._UseSpecialAmmo = false;
		}
		if (target) {
			currentMissionValues.bulletsHitLastMission++;
			Hit (target, part, dmg, origin, dir);
		}
	}

	// The nearest living NPC along the view within range, and the enabled part collider the shot meets (null for the body).
	CharacterDamage FindTarget (Vector3 origin, Vector3 dir, out Collider part) {
		CharacterDamage best = null;
		part = null;
		float bestT = range;
		foreach (CharacterDamage npc in CharacterDamage.Living ()) {
			foreach (Collider c in npc.GetComponentsInChildren<Collider> ()) {
				// A part scaled to nothing (a limb or head blown off) has no size left to hit.
				if (!c.enabled || c.gameObject == npc.gameObject || c.GetComponent<helmet> () || c.transform.lossyScale.sqrMagnitude < 1e-6f) continue;
				float t = Vector3.Dot (c.transform.position - origin, dir);
				if (t > 0f && t < bestT && (origin + dir * t - c.transform.position).magnitude <= partRadius) {
					bestT = t; best = npc; part = c;
				}
			}
			Collider body = npc.GetComponent<Collider> ();
			if (body && !body.enabled) continue;
			Vector3 p = npc.transform.position;
			float flat = dir.x * dir.x + dir.z * dir.z;
			if (flat < 1e-6f) continue;
			float tb = ((p.x - origin.x) * dir.x + (p.z - origin.z) * dir.z) / flat;
			Vector3 h = origin + dir * tb;
			float dx = h.x - p.x, dz = h.z - p.z;
			if (tb > 0f && tb < bestT - partRadius && dx * dx + dz * dz <= bodyRadius * bodyRadius && h.y >= p.y && h.y <= p.y + bodyHeight) {
				bestT = tb; best = npc; part = null;
			}
		}
		return best;
	}

	// The hit reaches the part's own damage handler (helmet, head, limb), else the body.
	void Hit (CharacterDamage npc, Collider part, float dmg, Vector3 origin, Vector3 dir) {
		Transform player = GetComponentInParent<PlayerWeapons> ().transform;
		GameObject fx = npc.ParticleHit;
		if (part) {
			Hit_Normal surface = part.GetComponent<Hit_Normal> ();
			if (surface) fx = surface.ParticleHit;
			helmet hat = part.GetComponentInChildren<helmet> ();
			headShot head = part.GetComponent<headShot> ();
			HITligaments limb = part.GetComponent<HITligaments> ();
			Collider hatCollider = hat ? hat.GetComponent<Collider> () : null;
			if (hat && (!hatCollider || hatCollider.enabled)) hat.ApplyDamage (dmg);
			else if (head && head.enabled) head.ApplyDamage (dmg, dir, origin, player, true);
			else if (limb) limb.ApplyDamage (dmg);
			else npc.ApplyDamage (dmg, dir, origin, player, true, false);
		} else {
			npc.ApplyDamage (dmg, dir, origin, player, true, false);
		}
		if (fx) Instantiate (fx, part ? part.transform.position : npc.transform.position, Quaternion.identity);
	}
}
