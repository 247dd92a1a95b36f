// Stand-in for the first-person controller asset: an NPC spawner driven by the wave manager.
using System.Collections.Generic;
using UnityEngine;

public class NpcSpawner : MonoBehaviour {
	public int NpcsToSpawn;
	public int maxActiveNpcs = 5;
	public float spawnDelay;
	public bool pauseSpawning = true;
	public bool unlimitedSpawning;
	[HideInInspector]
	public int spawnedNpcAmt;
	WaveManager waveManager;
	readonly List<GameObject> active = new List<GameObject> ();
	float sinceSpawn;

	void Start () {
		waveManager = GetComponentInParent<WaveManager> ();
	}

	void Update () {
		// An NPC that died or was removed leaves the active count and counts toward its wave; the wave's last one starts the next wave.
		for (int i = active.Count - 1; i >= 0; i--) {
			CharacterDamage npc = active[i] ? active[i].GetComponent<CharacterDamage> () : null;
			if (active[i] && (!npc || npc.hitPoints > 0f)) continue;
			active.RemoveAt (i);
			if (!unlimitedSpawning && waveManager && ++waveManager.killedNpcs == waveManager.NpcsToSpawn) {
				waveManager.StartCoroutine (waveManager.StartWave ());
			}
		}
		sinceSpawn += Time.deltaTime;
		if (pauseSpawning || !unlimitedSpawning && spawnedNpcAmt >= NpcsToSpawn || active.Count >= maxActiveNpcs || sinceSpawn < spawnDelay) return;
		// The mission's zombie kinds are the first WaveManager.newNPCtotal entries of GameSettings.AllZombies.
		GameObject[] kinds = GameSettings.instanceGS ? GameSettings.instanceGS.AllZombies : null;
		int count = kinds == null ? 0 : System.Math.Min (WaveManager.newNPCtotal, kinds.Length);
		if (count < 1) return;
		GameObject prefab = kinds[Random.Range (0, count)];
		if (!prefab) return;
		active.Add (Instantiate (prefab, transform.position, transform.rotation));
		spawnedNpcAmt++;
		sinceSpawn = 0f;
	}
}
