// Stand-in for the first-person controller asset: an NPC's melee attack on the player.
using UnityEngine;

public class NPCAttack : MonoBehaviour {
	public float damage = 10f;
	public float attackRange = 2f;
	public float attackInterval = 1.5f;
	[HideInInspector]
	public CapsuleCollider headshootcol;
	float nextAttack;
	FPSPlayer player;

	void Start () {
		GameObject p = GameObject.Find ("FPS Player");
		if (p) player = p.GetComponent<FPSPlayer> ();
	}

	void Update () {
		AI ai = GetComponent<AI> ();
		if (!player || ai && ai.PlayDead || Time.time < nextAttack) return;
		if ((player.transform.position - transform.position).magnitude > attackRange) return;
		nextAttack = Time.time + attackInterval;
		player.ApplyDamage (damage);
	}
}
