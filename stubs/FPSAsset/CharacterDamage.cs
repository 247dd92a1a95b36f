// Stand-in for the first-person controller asset: an NPC's hit points (a zombie's from the game's settings for its kind)
// and its one death, counted in the game's kill totals.
using System.Collections.Generic;
using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	public float hitPoints = 100f;
	public int zombieNum;
	public GameObject blood;
	public GameObject helmet1;
	public GameObject helmet2;
	public GameObject helmet3;
	public GameObject ParticleHit;
	public GameObject ParticleFlow;
	public Sprite anfas;
	static readonly List<CharacterDamage> living = new List<CharacterDamage> ();
	bool dead;

	// The living NPCs in the scene (a copy, so damage may be dealt while walking it).
	public static List<CharacterDamage> Living () {
		return living.FindAll (c => c && c.gameObject.activeInHierarchy);
	}

	// On waking, before any hit can reach it; the boss keeps its own hit points.
	void Awake () {
		if (!GetComponent<bossControll> ()) hitPoints = GameSettings.ZombieHitpoints (hitPoints, zombieNum);
	}

	void OnEnable () {
		if (!dead && !living.Contains (this)) living.Add (this);
	}

	void OnDisable () {
		living.Remove (this);
	}

	public void ApplyDamage (float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion) {
		if (dead) return;
		hitPoints -= damage;
		if (hitPoints <= 0f) Die (isExplosion);
	}

	void Die (bool isExplosion) {
		dead = true;
		hitPoints = 0f;
		living.Remove (this);
		// The HUD shows a kill popup when zombieCount changes; Statistics reads the mission and total counters.
		HUDControl.zombieCount++;
		HUDControl.UPDT = true;
		GamePrefs.EnemiesKilledLastMission++;
		GamePrefs.enemieskilled++;
		if (isExplosion) {
			GamePrefs.grenadeKillsLastMission++;
			GamePrefs.grenadeKills++;
		} else if (GamePrefs.backupWeapon ? GamePrefs.handgun2 : GamePrefs.handgun1) {
			GamePrefs.pistolKillsLastMition++;
		}
		AI ai = GetComponent<AI> ();
		if (ai) ai.enabled = false;
		NPCAttack attack = GetComponent<NPCAttack> ();
		if (attack) attack.enabled = false;
		UnityEngine.AI.NavMeshAgent agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
		if (agent) agent.enabled = false;
	}
}
