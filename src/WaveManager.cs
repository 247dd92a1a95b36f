/*
 * Runs the waves of NPCs along a mission's path. OnEnable works out how many NPC kinds the current
 * mission unlocks, whether the special boss shows, and whether fog is on. Start reads GoBackLoop,
 * restores the saved wave count and starts StartWave. Each StartWave run steps the wave index
 * forward, or backward on a return trip. It waits on PointWalker.startMoving and checkpoint.check,
 * sets up every spawner of waves[waveNumber - 1] according to the game state, then releases the
 * spawners one after another. Progress is shared through static flags on HUDControl, PointWalker
 * and checkpoint.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// One wave's settings, kept as parallel arrays indexed by position in NpcSpawners, so each array
/// must be at least as long as that list. NpcLoads becomes each spawner's maxActiveNpcs. A nonzero
/// SpawnerLevel entry switches that spawner to the last pair of values in the mission's PlayerPoint
/// string.
/// </summary>
[Serializable]
public class MultiDimensionalInt{
	public List<NpcSpawner> NpcSpawners = new List<NpcSpawner>();
	public int[] NpcCounts;
	public int[] NpcLoads;
	public int[] SpawnerLevel;
}

public class WaveManager : MonoBehaviour {
	public bool huntplayer;
	float countDown;
	[HideInInspector]
	public int NpcsToSpawn;
	[HideInInspector]
	public int killedNpcs;
	[HideInInspector]
	public int waveNumber;
	public bool lastWave;
	public bool introduceQueen;
	// Use a multidimensional array for wave info
	[Tooltip ("This list contains information for NPC wave spawning. The array sizes and order correspond with the Npc Spawners list. The Waves list can be expanded to add new waves of varying combinations of NPCs and parameters.")]
	public MultiDimensionalInt[] waves;
	GameObject NPCTYPES;
	[HideInInspector]
	public static int newNPCtotal;
	public static int currentway;
	public int GoBackLoop;
	public static int waySize;

	public GameObject SpecialBoss;
	bool showspecialboss;

	private void OnEnable(){

		if(SpecialBoss)
		SpecialBoss.SetActive(false);
		if(GameObject.Find("SpecialBoss"))
		{
			SpecialBoss = GameObject.Find("SpecialBoss");
			SpecialBoss.SetActive(false);
		}
		
		showspecialboss = false;
		newNPCtotal = 0;

		// missionsToNextNpc starts at 3 and drops by one per completed mission; when it reaches 0,
		// a kind is added and it resets to 4. The total is 1 for missions 0–2, 2 for 3–6, and 3
		// for 7–10.
		int mission = 0;
		int between = 0;
		newNPCtotal = 1;
		int missionsToNextNpc = 3;
        while (mission < GamePrefs.currentMission)
        {
			missionsToNextNpc -= 1;
			if(missionsToNextNpc<=0 )
			{
            	newNPCtotal += 1;
				missionsToNextNpc =4;
			}
			mission += 1;
        }

		// Repeats the count for the next mission. The two totals differ only when currentMission
		// is 2, 6, 10 and so on, and then the special boss is flagged to appear at the end.
		int newNPCtotal2 = 1;
		missionsToNextNpc = 3;
		mission = 0;
		between = 0;
        while (mission < GamePrefs.currentMission +1)
        {
			missionsToNextNpc -= 1;
			if(missionsToNextNpc<=0 )
			{
            	newNPCtotal2 += 1;
				missionsToNextNpc =4;
			}
			mission += 1;
        }

		if(newNPCtotal2 != newNPCtotal)
		{
			showspecialboss = true;
		}

		int len = GameSettings.instanceGS.AllZombies.Length;

		// The cap to the AllZombies length is applied after the boss comparison, so it does not
		// affect that flag.
		if (newNPCtotal>len )
		{
			newNPCtotal = GameSettings.instanceGS.AllZombies.Length;
		}

		currentMissionValues.lastboss = newNPCtotal-1;

		// The added WaypointGroup collects the WayPoints object's children in its own Start.
		GameObject.Find("WayPoints").AddComponent<WaypointGroup>();
		int levelCount = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>().SviLeveli.Length;

		// From mission levelCount * 2 onward, fog is switched on and the SkyDOM object is removed.
		if (GamePrefs.currentMission>=levelCount*2) {
			RenderSettings.fog = true;
			Destroy (GameObject.Find ("SkyDOM"));
		} else {
			RenderSettings.fog = false;
		}

	}
	
	void Start () {
		// The key is checked on the first data entry but read from the current mission's entry;
		// int.Parse throws if the value is not a whole number.
		if(GameSettings.data[0].ContainsKey("GoBackLoop"))
		{
			string strGoBackLoop = GameSettings.data[GamePrefs.currentMission]["GoBackLoop"].ToString();	
			GoBackLoop = int.Parse(strGoBackLoop);
		}
		else
		{
			GoBackLoop = 0;
		}

		currentStep = 0;
		// The value is derived from the static waySize; for example, a waySize of 4 gives 10.
		completeStep = waySize*3-2;
		goback = false;
		
		// A saved wave count is restored unless ScreenManager.roomYes is set.
		if(PlayerPrefs.HasKey ("LastWayPoint")  && !ScreenManager.roomYes)
		{   
			waveCount = PlayerPrefs.GetInt ("LastWayPoint");
		}
		
		StartCoroutine(StartWave());
	}

	public float incrementHealth = 10;
	[Tooltip ("Time before wave begins.")]
	public float warmupTime = 30;
	private float startTime = -512;
	public int totalWaves = 5;
	private int loops = 1;
	/// <summary>
	/// Adds npcsPerSpawner once for every spawner in every wave and returns twice the sum as text.
	/// For example, 2 waves of 3 spawners at 4 each gives 24, returned as "48".
	/// </summary>
	public string CalcNpcs ()
	{
		gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
		int npcsPerSpawner = gamesettingscomponent.npcCountsPSP(GamePrefs.currentMission);
		int levelSpawnCount = gamesettingscomponent.npclevelspawnCount(GamePrefs.currentMission);
		int npcTotal = 0;
		for (int i = 0; i < waves.Length; i++) {
			for (int j = 0; j < waves[i].NpcSpawners.Count; j++) {
				npcTotal+= npcsPerSpawner;
			}
		}
		Debug.Log("TestCount"+npcTotal);
		return (2*npcTotal).ToString();
	}
	/// <summary>
	/// Sums NpcCounts over every spawner of every wave and only logs the result.
	/// </summary>
	public void CalcTotalNpcs(){
		int tempNpcCount = 0;
		int i = 0;
		for (i = 0; i < waves.Length; i++) {
			for (int j = 0; j < waves [i].NpcSpawners.Count; j++) {
				tempNpcCount += waves [i].NpcCounts [j];
			}
		}

		Debug.Log("TestCount"+tempNpcCount);
	}

	bool reverse;
	int waveCount=0;
	GameSettings gamesettingscomponent;

	float pause;
	public IEnumerator StartWave () {
		// checkpoint.check is set only for mobile joystick controls in a standard mission; the
		// loop further down waits until it becomes false.
		if (GameSettings._GameControlls == GameSettings.GameControlls.joystickMobile & GamePrefs._gameState == GamePrefs.GameState.StandardMission) {
			checkpoint.check = true;
		} else {
			checkpoint.check = false;
		}


		yield return new WaitForSeconds (0.5f);

		if (pause == 0) {
			pause = 1F;
		}

		// Overrides the inspector value with the path length from PointWalker.
		totalWaves = PointWalker.waySize;
		countDown = 0.5f;
		killedNpcs = 0;
		NpcsToSpawn = 0;
		if (waveCount < totalWaves && waveNumber == totalWaves)
			lastWave = true;
		// The end of the path has been reached. With lastpoint set or GoBackLoop 0, the mission
		// completes, first polling every 1.5 s while the special boss is active. Otherwise the
		// mission is marked complete, the counters step back by one, PointWalker is told to move
		// and the run ends. If goback is set, the wave instead continues in reverse.
		if (waveCount == totalWaves) {
			if (lastpoint || GoBackLoop == 0) {
				Debug.LogWarning (waveNumber + "<<<<< HUDControl.missionComplete = true;<<<<<<<");
				if (SpecialBoss && showspecialboss)
				{
					SpecialBoss.SetActive(true);
					while(bossControll.bossIsOn)
					{
						yield return new WaitForSeconds (1.5f);
					}
				}
				HUDControl.missionComplete = true;
				HUDControl.UPDT = true;
				yield return new WaitForSeconds (5.5f);
				yield break;
			}
			if (!goback) {
				Debug.LogWarning (waveNumber + "<<<<<HUDControl.missionComplete = true;<<<<<<<");
				HUDControl.missionComplete = true;
				HUDControl.UPDT = true;
				reverse = true;
				waveCount--;
				waveNumber--;

				PointWalker.startMoving = true;
				yield return new WaitForSeconds (1F);
				yield break;
			} else {
				reverse = true;
			}
		}

		// On a return trip with GoBackLoop 1, arriving back at wave 1 ends the mission.
		if (waveNumber == 1 & reverse & GoBackLoop == 1) {
			HUDControl.missionComplete = true;
			HUDControl.UPDT = true;
			yield return new WaitForSeconds (5.5f);
			yield break;
		}

		// Every wave after the first waits 2.5 s and raises the HUD danger flag.
		if (waveCount > 0)
		{
            Debug.Log("//start again from first wave if last wave was completed");
			yield return new WaitForSeconds (2.5f);
			HUDControl.danger = true;
			HUDControl.UPDT = true;
		}
		if (waveNumber > 1 || lastWave)
		{
			startTime = Time.time;
			if (lastWave){
				lastWave = false;
			}
		}
		// Reaching wave 0 or 1 while reversing sets lastpoint, so the next time the end of the
		// path is reached the mission completes. The direction then turns forward again.
		if (waveNumber == 0) {
			if (reverse) {
				lastpoint = true;
			}
			reverse = false;
			PointWalker.balance = true;
		}
		if (waveNumber == 1) {
			if(reverse){
				lastpoint = true;
			}
			reverse = false;
		} else if (waveNumber > totalWaves){
			reverse = true;
		}
		// For example, waveNumber 0 going forward becomes 1, which selects waves[0] below.
		if (!reverse)
		{
			waveCount++;
			waveNumber++;
		}
		else
		{
			waveCount--;
			waveNumber--;
		}

		if (pause == 0) {
			pause = 2F;
		}

		currentStep++;
		// Outside weapon testing and roomYes, the wave waits, polling every 0.1 s, until
		// PointWalker clears startMoving; otherwise the flag is cleared here.
		if (!(GamePrefs._gameState == GamePrefs.GameState.TestWeapon) & !ScreenManager.roomYes) {
			while (PointWalker.startMoving) {
				yield return new WaitForSeconds (0.1F);
			}
		} else {
			PointWalker.startMoving = false;
		}
		int realMission = 0;

		while (checkpoint.check) {
			yield return new WaitForSeconds (1);
		}

		// Each branch sets every spawner of the current wave with the same fields. NpcsToSpawn
		// accumulates the total for the wave. Spawners start paused, except with roomYes, and
		// their spawned counts are reset.
		switch (GamePrefs._gameState) {
		case GamePrefs.GameState.StandardMission: realMission = GamePrefs.currentMission;

			// With roomYes, each spawner gets 5 NPCs, no delay, and starts unpaused at once.
			if (ScreenManager.roomYes) {
				Debug.LogWarning("roomYes");

				realMission = GamePrefs.currentMission;
				//Npc Wave Parameters
				for (int j = 0; j < waves[waveNumber - 1].NpcSpawners.Count; j++) {
					waves[waveNumber - 1].NpcSpawners [j].NpcsToSpawn = 5;
					waves[waveNumber - 1].NpcLoads [j] = 5;
					waves[waveNumber - 1].NpcSpawners [j].maxActiveNpcs = waves [waveNumber - 1].NpcLoads [j];
					waves[waveNumber - 1].NpcSpawners [j].spawnDelay = 0;
					NpcsToSpawn += waves[waveNumber - 1].NpcSpawners [j].NpcsToSpawn;

					waves[waveNumber - 1].NpcSpawners [j].pauseSpawning = false;
					waves[waveNumber - 1].NpcSpawners [j].spawnedNpcAmt = 0;
					waves[waveNumber - 1].NpcSpawners [j].unlimitedSpawning = false;
				}
			}
			else {
				// Only waves 1 to 4 have PlayerPoint settings; any other wave number leaves playerPoint
				// empty and the parsing below fails.
				string playerPoint = string.Empty;
				if (waveNumber == 1) {
					playerPoint = GameSettings.data [realMission] ["PlayerPoint1"].ToString ();
				}
				if (waveNumber == 2) {
					playerPoint = GameSettings.data [realMission] ["PlayerPoint2"].ToString ();
				}
				if (waveNumber == 3) {
					playerPoint = GameSettings.data [realMission] ["PlayerPoint3"].ToString ();
				}
				if (waveNumber == 4) {
					playerPoint = GameSettings.data [realMission] ["PlayerPoint4"].ToString ();
				}
				// Spawners 0–3 take (starting, max) pairs from tokens 0–7; the last two tokens are
				// read as maxB and startingB. For example, "3 6 2 4 10 12" gives spawner 0 the
				// values 3 and 6, spawner 1 the values 2 and 4, and maxB 10 with startingB 12.
				string[] result = playerPoint.Split (' ');

				int max = 0;
				int starting = 0;
				int maxB = 0;
				int startingB = 0;
				for (int j = 0; j < waves [waveNumber - 1].NpcSpawners.Count; j++) {
				
					if (j == 0) {
						starting = int.Parse (result [0]);
						max = int.Parse (result [1]);
					}
					if (j == 1) {
						starting = int.Parse (result [2]);
						max = int.Parse (result [3]);
					}
					if (j == 2) {
						starting = int.Parse (result [4]);
						max = int.Parse (result [5]);
					}
					if (j == 3) {
						starting = int.Parse (result [6]);
						max = int.Parse (result [7]);
					}
					maxB = int.Parse (result [result.Length - 2]);
					startingB = int.Parse (result [result.Length - 1]);

					waves [waveNumber - 1].NpcSpawners [j].NpcsToSpawn = starting;
					waves [waveNumber - 1].NpcLoads [j] = max;

					// An empty SpawnerLevel array skips the override and keeps the per-spawner
					// pair.
					if (waves [waveNumber - 1].SpawnerLevel.Length > 0) {
						if (waves [waveNumber - 1].SpawnerLevel [j] != 0) {
							waves [waveNumber - 1].NpcSpawners [j].NpcsToSpawn = maxB;
							waves [waveNumber - 1].NpcLoads [j] = startingB;
						}
					}
					waves [waveNumber - 1].NpcSpawners [j].maxActiveNpcs = waves [waveNumber - 1].NpcLoads [j];
					// Spawner j's delay is 0.25 * j seconds, e.g. 0.5 s for the third spawner.
					waves [waveNumber - 1].NpcSpawners [j].spawnDelay = 0.25f * j;
					NpcsToSpawn += waves [waveNumber - 1].NpcSpawners [j].NpcsToSpawn;

					waves [waveNumber - 1].NpcSpawners [j].pauseSpawning = true;
					waves [waveNumber - 1].NpcSpawners [j].spawnedNpcAmt = 0;
					waves [waveNumber - 1].NpcSpawners [j].unlimitedSpawning = false;
				}
			}
			break;
		case GamePrefs.GameState.SniperMission:
			for (int j = 0; j < waves [waveNumber - 1].NpcSpawners.Count; j++) {

				if (this.GetComponent<droneMissionControl>()) {
					if (this.GetComponent<droneMissionControl>().killedZombies > 0) {

						// Splits killedZombies evenly and gives the remainder to the last spawner.
						// For example, 10 kills over 3 spawners gives 3, 3 and 4. The test against
						// the running NpcsToSpawn total (0, 3, then 6) passes for each of them.
						// Every spawner's maxActiveNpcs is set to the full kill count.
						int perSpawner = this.GetComponent<droneMissionControl>().killedZombies / waves[waveNumber - 1].NpcSpawners.Count;
						int remainder = (this.GetComponent<droneMissionControl>().killedZombies - (perSpawner * waves[waveNumber - 1].NpcSpawners.Count));// kolko ostaje za posljednji spawn
						if (remainder < 0)
							remainder = 0;
						if (NpcsToSpawn < this.GetComponent<droneMissionControl>().killedZombies) {
							if ((j + 1) == waves[waveNumber - 1].NpcSpawners.Count)
								perSpawner += remainder;
							waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = perSpawner;
							waves[waveNumber - 1].NpcLoads[j] = perSpawner;
							waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = this.GetComponent<droneMissionControl>().killedZombies;
							waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
							NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

							waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
							waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
							waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
						} else {
							Debug.LogError("NOT");
							waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = 0;
							waves[waveNumber - 1].NpcLoads[j] = 0;
							waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = 0;
							waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
							NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

							waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
							waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
							waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
						}
					} else {
						// With no recorded kills, each spawner gets currentMission + 1 NPCs.
						int perSpawner = GamePrefs.currentMission+1;

						waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = perSpawner;
						waves[waveNumber - 1].NpcLoads[j] = perSpawner;
						waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = waves[waveNumber - 1].NpcLoads[j];
						waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
						NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

						waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
						waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
						waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
					}
				} else {
					// Without a droneMissionControl, each spawner gets 5 NPCs.
					waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = 5;
					waves[waveNumber - 1].NpcLoads[j] = 5;
					waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = waves[waveNumber - 1].NpcLoads[j];
					waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
					NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

					waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
					waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
					waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
				}
			}

			break;
		case GamePrefs.GameState.world4: realMission = GamePrefs.currentMission + 1;
			for (int j = 0; j < waves [waveNumber - 1].NpcSpawners.Count; j++) {

				if (this.GetComponent<droneMissionControl>()) {
					// This mode needs more than one kill before it splits them; otherwise each
					// spawner gets a fixed 5.
					if (this.GetComponent<droneMissionControl>().killedZombies > 1) {

						int perSpawner = this.GetComponent<droneMissionControl>().killedZombies / waves[waveNumber - 1].NpcSpawners.Count;
						int remainder = (this.GetComponent<droneMissionControl>().killedZombies - (perSpawner * waves[waveNumber - 1].NpcSpawners.Count));// kolko ostaje za posljednji spawn
						if (remainder < 0)
							remainder = 0;
						if (NpcsToSpawn < this.GetComponent<droneMissionControl>().killedZombies) {
							if ((j + 1) == waves[waveNumber - 1].NpcSpawners.Count)
								perSpawner += remainder;
							waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = perSpawner;
							waves[waveNumber - 1].NpcLoads[j] = perSpawner;
							waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = this.GetComponent<droneMissionControl>().killedZombies;
							waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
							NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

							waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
							waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
							waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
						} else {
							Debug.LogError("NOT");
							waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = 0;
							waves[waveNumber - 1].NpcLoads[j] = 0;
							waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = 0;
							waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
							NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

							waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
							waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
							waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
						}
					} else {
						int perSpawner = GamePrefs.currentMission + 2;


						waves[waveNumber - 1].NpcSpawners [j].NpcsToSpawn = 5;
						waves[waveNumber - 1].NpcLoads[j] = 5;
						waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = waves[waveNumber - 1].NpcLoads[j];
						waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
						NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

						waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
						waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
						waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
					}
				} else {

					// Without a droneMissionControl, each spawner gets currentMission + 2 NPCs
					// with at most 5 active at once.
					int perSpawner = GamePrefs.currentMission + 2;
					waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = perSpawner;
					waves[waveNumber - 1].NpcLoads[j] = perSpawner;
					waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = 5;
					waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0.25f * j;
					NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

					waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
					waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
					waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = false;
				}
			}

			break;

		case GamePrefs.GameState.TestWeapon:
			realMission = GamePrefs.currentMission;

			for (int j = 0; j < waves[waveNumber - 1].NpcSpawners.Count; j++) {
				// Weapon testing gives 25 NPCs per spawner, at most 5 active, with unlimited
				// spawning.
				waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn = 25;
				waves[waveNumber - 1].NpcLoads[j] = 5;
				waves[waveNumber - 1].NpcSpawners[j].maxActiveNpcs = waves[waveNumber - 1].NpcLoads[j];
				waves[waveNumber - 1].NpcSpawners[j].spawnDelay = 0;
				NpcsToSpawn += waves[waveNumber - 1].NpcSpawners[j].NpcsToSpawn;

				waves[waveNumber - 1].NpcSpawners[j].pauseSpawning = true;
				waves[waveNumber - 1].NpcSpawners[j].spawnedNpcAmt = 0;
				waves[waveNumber - 1].NpcSpawners[j].unlimitedSpawning = true;
			}
			break;
		}

		//Spawn NPCs
		//Wait before spawning another group, if using multiple spawners
		currentway = waveNumber - 1;
		// The waits add up, so spawners 0, 1, 2 and 3 are released at 0, 0.25, 0.75 and 1.5 s.
		for (int i = 0; i < waves[waveNumber-1].NpcSpawners.Count; i++) {
			yield return new WaitForSeconds (0.25f * i);
			waves[waveNumber - 1].NpcSpawners [i].pauseSpawning = false;
		}
		HUDControl.startInstantiate = false;
		// Stores the wave number under "lastspawnpoint", a different key from the "LastWayPoint"
		// read in Start.
		PlayerPrefs.SetInt ("lastspawnpoint", waveNumber);
	}
	/// <summary>
	/// Incremented once per StartWave pass.
	/// </summary>
	public int currentStep;
	bool goback;
	/// <summary>
	/// Set when a reverse pass reaches wave 0 or 1; it makes the next end-of-path check finish the
	/// mission.
	/// </summary>
	bool lastpoint;
	public int completeStep;

	[Tooltip("Novi Npc na svakoj misiji")]
	public static int newNPC=3;
}
