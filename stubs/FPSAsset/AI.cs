// Stand-in for the first-person controller asset: an NPC's brain, chasing the player, playing dead, staggering and crawling.
using UnityEngine;

public class AI : MonoBehaviour {
	public bool PlayDead;
	public bool hasHead = true;
	public bool holdSomething;
	const float staggerTime = 0.5f;
	bool crawling;
	float staggerEnd;
	Transform player;
	UnityEngine.AI.NavMeshAgent agent;

	void Start () {
		GameObject p = GameObject.Find ("FPS Player");
		if (p) player = p.transform;
		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
	}

	void Update () {
		if (!agent || !agent.enabled || !player) return;
		agent.destination = PlayDead || Time.time < staggerEnd ? transform.position : player.position;
	}

	public void awakeFromDead () {
		PlayDead = false;
	}

	public void crawlingEnable () {
		if (crawling) return;
		crawling = true;
		if (agent) agent.speed *= 0.3f;
	}

	public void getHit () {
		staggerEnd = Time.time + staggerTime;
	}
}
