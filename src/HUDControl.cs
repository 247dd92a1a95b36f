/*
 * Runs the in-mission HUD and turns game events into voice lines, popups and the health display.
 * Start resets the mission's statistics, sets up the inventory buttons, and starts the timed intro
 * in SetupHUD, which sizes the player's health and opens the HUD. Other scripts raise static flags
 * such as UPDT, danger, headShoot, zombieCount, multiKill, missionComplete and missionFailed.
 * LateUpdate reads those flags once SetupHUD has set grace. When the mission ends, LateUpdate
 * starts countdownTimer once; it plays the ending, awards stars, advances progress and loads the
 * master scene. Public methods are hooks for HUD buttons: fire, reload, zoom, grenade, turret,
 * special ammo and pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.Purchasing;
using System.Collections.Generic;

public class HUDControl : MonoBehaviour
{
	/// <summary>
	/// Copied into tempcount on each Start.
	/// </summary>
	public static int MissionTime = 999;

	public GameObject timerObject;
	public static int ProtectedObjectValue;

	public Slider ProtectedSlider;
	/// <summary>
	/// Set only through _StartInstantiate(true); nothing in this class sets it back to false.
	/// </summary>
	public static bool startInstantiate = false;
	public static string missionString;
	public static float weponHitpoints;
	public static float zombieHitpoints;
	public static float initialHitpoits;

	public GameObject autofireButton;

	/// <summary>
	/// Stays false until SetupHUD finishes the intro. Until then LateUpdate leaves UPDT set, so
	/// events raised during the intro are handled together on the first refresh afterwards.
	/// </summary>
	bool grace = false;
	public Text levelXP;
	public Slider HealthSlider;
	public static int zombieCount = 99;
	public FPSPlayer FPSPlayerComponnent;
	public static int missionCount = 0;

	public static bool CheckEm = false;
	bool _introStop = false;
	[HideInInspector]
	public GameObject IntroCam;

	/// <summary>
	/// headShootCount is reset in Start and goes up once for each headShoot flag LateUpdate
	/// handles. Star 3 compares it against the mission's headshot threshold.
	/// </summary>
	public static int headShootCount = 0, enemiesTotal=0;
	/// <summary>
	/// The player hit points the HUD last reacted to. When the live value differs, LateUpdate
	/// starts the count animation, and if the value fell it also shows a blood splat.
	/// </summary>
	float hitpointsHud = 0;
	public static float introTime = 5f;
	public  Text AmmoFirstWeapon, BackupWeapon;

	public enum missionObjectives
	{
		DefendMission,
		EscapeMission,
		TimeAttackMission,
		miscMission
	};
	public static int bulletsCount;
	public static float defendingHealth ;
	public static int TotalNPC;
	/// <summary>
	/// Raised elsewhere. At 3 or more, LateUpdate sets it back to 0 and plays the multi-kill
	/// callout.
	/// </summary>
	public static int multiKill=0;
	/// <summary>
	/// Dirty flag that other code sets to ask LateUpdate to process the static event flags.
	/// LateUpdate clears it before doing any of the work.
	/// </summary>
	public static bool UPDT;
	bool notify = false;
	int tempcount = 0;
	public static bool danger = false;

	public GameObject HeadShootPrefab, killPrefab, bloodSplat, MultiKillPrefab, dangerPrefab, Tutorial1 , Tutorial1FB, TutorialGrenade
		, MissionFailedPrefab, MissionSuccsesPrefab, FadeIN, FadeOUT, PauseMenu , MapHUD;
	/// <summary>
	/// zombieTemp holds the last zombieCount that produced a kill callout. Any difference counts as
	/// a new kill.
	/// </summary>
	int zombieTemp = 0, moneyTemp = 0;
	public static bool headShoot=false;

	public Text playerEnergy;

	public  GameObject loadingPrefab;
	public static bool missionComplete = false;
	public static bool missionFailed = false;
	/// <summary>
	/// Becomes true the first time energy drops below 70 and is never reset during the mission. The
	/// full-health statistic on a win is then skipped, even if health later recovers.
	/// </summary>
	private bool healthFailed = false;
	public static int revive = 0;
	int timecount = 59;
	bool timesUp = false;
	float intecomdelay = 0.55f,
	voiceDelay=1.05f;
	float duration = 0.5f; // Duration of the animation in seconds


	public GameObject StartPause;
	public GameObject film;
	public GameObject inventory;
	public GameObject fire;
	public GameObject primarywep;
	public GameObject secwep;

	GameObject _gamePrefs;
	public GameObject HUDOBJ;

	public PlayerWeapons weaponsComponent;

	public GameObject[] sniperMission;
	public static missionObjectives _missions;

	public Camera playerCamera;
	public AudioClip[] gogogSound;
	public AudioClip[] headshotSound;
	public AudioClip[] killSound;
	public AudioClip[] missionSound;
	public AudioClip[] dangerSound;
	public AudioClip[] multySounds;
	public AudioSource audioVoiceNormal;
	public AudioSource audioVoiceRadio ;
	public AudioSource noiseItercom;
	/// <summary>
	/// Set when the end sequence starts. From then on LateUpdate returns early on each refresh and
	/// Walker exits at once.
	/// </summary>
	bool runinfinis = false;
	/// <summary>
	/// The number on screen during the CountTo animation. Each new animation starts from this
	/// value, not from the real hit points.
	/// </summary>
	int shownHealth = 0;
	Coroutine countTo; // the running health count, stopped when a new one starts
	public GameObject grenade;
	PlayerWeapons playweapons;
	public GameObject grenadeText;
	public GameObject WatterPrefab;
	public Transform turretLocation;
	public GameObject TurretPrefab;
	public GameObject specialAmmoPanel;
	public GameObject sniperzoomreticle;

	public Slider zoomslider;
	public Camera sniperCam;
	public GameObject SaveMePanel;
	public GameObject HealthTut;

	void Awake () {
		// On the very first standard mission, the player is given one of item 5 (the grenade count
		// used below) and one of item 1, and those two items are put into inventory slots 1 and 2.
		if (GamePrefs.currentMission < 1 & GamePrefs.missionProgress <1 & GamePrefs._gameState == GamePrefs.GameState.StandardMission) {
				GamePrefs.InventoryList [5] = 1;
				GamePrefs.InventoryList [1] = 1;
				GamePrefs.inventorySlot1 = 1;
				GamePrefs.inventorySlot2 = 5;

		} 
	
	}
	void Start()
	{
		currentMissionValues.missionstarted = 1;
		// Playing the same mission again in a row raises the saved "playagain" count; a different
		// mission resets it to 0. For example, three tries of one mission store 0, then 1, then 2.
		// callflury reports this count.
		if (GamePrefs.playAgain == GamePrefs.currentMission) {
			int tempaga= PlayerPrefs.GetInt ("playagain",0);
			tempaga++;
			PlayerPrefs.SetInt ("playagain",tempaga);
		} else {
			GamePrefs.playAgain = GamePrefs.currentMission;
			PlayerPrefs.SetInt ("playagain",0);
		}
		// With N entries in SviLeveli, water appears for missions strictly between N and 2N, and
		// for missions above 40. For example, N = 20 gives water on missions 21 to 39 but not on
		// 20 or 40.
		int watterintervals = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>().SviLeveli.Length;
		HUDOBJ.SetActive (false);
		if (GamePrefs.currentMission > watterintervals && GamePrefs.currentMission < watterintervals * 2) {
			CallWatter ();
		}
		if (GamePrefs.currentMission > 40) {
			CallWatter ();
		}

		// The per-mission statistics and star thresholds are reset only on a fresh start. When a
		// LastCheckPoint key exists or ScreenManager.roomYes is set, the counts from before are
		// kept.
		if (!PlayerPrefs.HasKey ("LastCheckPoint") && !ScreenManager.roomYes) {
			GamePrefs.starTemp1 = GamePrefs.star1 [GamePrefs.currentMission];
			GamePrefs.starTemp2 = GamePrefs.star2 [GamePrefs.currentMission];
			GamePrefs.starTemp3 = GamePrefs.star3 [GamePrefs.currentMission];
			GamePrefs.lastMissionFailed = false;
			GamePrefs.headshotsLastMission = 0;
			GamePrefs.EnemiesKilledLastMission = 0;
			currentMissionValues.bulletsFiredLastMission = 0;
			currentMissionValues.bulletsHitLastMission = 0;
			GamePrefs.MultiKillsLastMission = 0;
			GamePrefs.grenadeKillsLastMission = 0;
			GamePrefs.pistolKillsLastMition = 0;
			GamePrefs.fullHealthLastMission = 0;
			GamePrefs.firedBullets = 0;
			GamePrefs._UseSpecialAmmo = false;
			GamePrefs.EnergyCount = 100f;
			GamePrefs.cancel = false;
		} 
		missionComplete = false;
		missionFailed = false;
		multiKill = 0;
		tempcount = HUDControl.MissionTime;
		zombieCount = 0;
		headShootCount = 0;
		// Each button shows its item count (index 5 for grenades, index 7 for special ammo). A
		// button is removed when its count is below 1.
		grenade.GetComponentInChildren<Text> ().text = GamePrefs.InventoryList[5] + "";
		specialAmmoPanel.GetComponentInChildren<Text>().text = GamePrefs.InventoryList[7]+"";
		if (GamePrefs.InventoryList[5] <1) {
			grenade.gameObject.SetActive (false);//disapear grenade
			Destroy (grenade.gameObject);
		}
		if (GamePrefs.InventoryList[7] < 1)
		{
			GamePrefs._UseSpecialAmmo = false;
			Destroy(specialAmmoPanel.gameObject);
		}

		StartCoroutine("SetupHUD");
	}

	/// <summary>
	/// Plays the end of the mission rather than a countdown. LateUpdate starts it once, guarded by
	/// runinfinis. It first polls every 0.2 s until this HUD's Canvas is enabled. The waits use
	/// CoroutineUtilities.WaitForRealTime while bullet time is on.
	/// </summary>
	IEnumerator countdownTimer()
	{
		while (!GetComponent<Canvas>().enabled)
		{
			yield return new WaitForSeconds(0.2f);
		}


		if (missionComplete == true)
		{
			if (GamePrefs._gameState != GamePrefs.GameState.world4)
			{
				GetComponent<AudioSource>().Play();
			}
			// Cleared here; the runinfinis guard in LateUpdate keeps the sequence from starting
			// twice.
			missionComplete = false;
			musicManager.instance.ChangeMusic (0);

			FPSPlayerComponnent.bulletTimeSpeed = 0.25f;
			FPSPlayerComponnent.bulletTimeActive = true;

			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(2.5f));

			FPSPlayerComponnent.zoomed = true;

			youwinaudio();

			playerCamera.gameObject.AddComponent<SimpleBlit>().FilmWin();

			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(2));

			musicManager.instance.ChangeMusic(4);
			yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(3));

			FPSPlayerComponnent.bulletTimeActive = false;

			GamePrefs.lastMissionFailed = false;

			//crave star 1 for this mission
			bool st1 = true;
			bool st2 = false;
			bool st3 = false;
			// These achievement reports run only when the player ends the mission at full health.
			if (FPSPlayerComponnent.hitPoints >= FPSPlayerComponnent.maximumHitPoints)
			{
				Debug.LogWarning("Initital hit points");
				GPGinit.ReportAndCalcAchivementPercent(1, 10, 1, "ACHIEVEMENT_ID_1");
				GPGinit.ReportAndCalcAchivementPercent(1, 1000, 100f, "ACHIEVEMENT_ID_2");
				GPGinit.ReportAndCalcAchivementPercent(1, 10000, 1000, "ACHIEVEMENT_ID_3");
			}

			if (FPSPlayerComponnent.hitPoints == 1f)
			{
				GPGinit.ReportAndCalcAchivementPercent(100, 100, 0, "ACHIEVEMENT_ID_4");
			}

			if (droneMissionControl.protectedfriends >0) {
				GPGinit.incrementQuest ("QUEST_ID_1", droneMissionControl.protectedfriends);
			}

			//NEW STARS
			int tempHealth = 70;
			int temphead = 4;
			int  tempPrecission = 70;
			if ( GamePrefs._gameState ==  GamePrefs.GameState.SniperMission ||  GamePrefs._gameState ==  GamePrefs.GameState.world4){
				// Accuracy as a rounded percentage. For example, 7 hits from 10 shots gives 0.5 +
				// 70 = 70.5, truncated to 70, which meets the default 70.
				int acurency = (int)(0.5f + 100f * currentMissionValues.bulletsHitLastMission / currentMissionValues.bulletsFiredLastMission);

				if (acurency >= tempPrecission) {
					st2 = true;
				}


				Debug.Log ("STAR3 >>>>> >"+acurency+" "+ currentMissionValues.bulletsHitLastMission+"  "+ currentMissionValues.bulletsFiredLastMission);

				if (headShootCount > temphead) {
					Debug.Log ("STAR3 headshot >" + headShootCount);
					st3 = true;
				}
			}else{

				// Weapon tests fade out and return to the master scene without stars or progress.
				if (GamePrefs._gameState ==  GamePrefs.GameState.TestWeapon) {
					GameObject go33 = GameObject.Instantiate (FadeOUT);
					go33.transform.SetParent (this.transform, false);
					yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1.5f));
					FPSPlayerComponnent.bulletTimeActive = false;
					GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().LoadMaster();
					yield return new WaitForSeconds (0.2f);
					yield break;
				}
				tempHealth = int.Parse(GameSettings.missionValues[GamePrefs.currentMission]["Health"].ToString());

				temphead = int.Parse (GameSettings.missionValues [GamePrefs.currentMission] ["Headshots"].ToString ());
				tempPrecission = int.Parse (GameSettings.missionValues [GamePrefs.currentMission] ["Precission"].ToString ());
	
				// Health as a truncated percentage of maximum. For example, 95 of 110 gives 86.36,
				// which becomes 86.
				int actualHealth = (int)(((FPSPlayerComponnent.hitPoints / FPSPlayerComponnent.maximumHitPoints) * 100) );
				Debug.Log ("STAR2 healthtmp ????" + actualHealth+"---"+tempHealth);
				if ( actualHealth  >= tempHealth) {
					// Star 2 depends only on the health percentage. healthFailed decides just the
					// didntloseAnyHealth and fullHealthLastMission statistics.
					if (healthFailed == false) {
						GamePrefs.didntloseAnyHealth++;
						GamePrefs.fullHealthLastMission = 1;
						Debug.Log ("STAR2 health >" + FPSPlayerComponnent.hitPoints + "---" + FPSPlayerComponnent.maximumHitPoints);
					}
					st2 = true;
				}

				// A positive Precission value makes accuracy the test for star 3. Otherwise the
				// test is headshots strictly above the threshold, so a threshold of 4 needs 5.
				if (tempPrecission > 0) {
					int acurency = (int)(0.5f + 100f * currentMissionValues.bulletsHitLastMission / currentMissionValues.bulletsFiredLastMission);

					if (acurency >= tempPrecission) {
					
						st3 = true;

					}
					Debug.Log ("STAR3 >>>>> >"+acurency+" "+ currentMissionValues.bulletsHitLastMission+"  "+ currentMissionValues.bulletsFiredLastMission);
				}else{
					if (headShootCount > temphead) {
						Debug.Log ("STAR3 headshot >" + headShootCount);
						st3 = true;
					}
				}
			}

			GamePrefs.SetStars(GamePrefs.currentMission, st1, st2, st3);





			// Progress moves forward only when the player wins the furthest unlocked mission, and
			// never beyond MissionsMax.
			if (GamePrefs.currentMission == GamePrefs.missionProgress)
			{
				if (GamePrefs.missionProgress < GamePrefs.MissionsMax)
				{
					GamePrefs.missionProgress++;
				}
				Debug.LogWarning(GamePrefs.currentMission + "|||" + GamePrefs.missionProgress);
			}
			GameObject go2 = GameObject.Instantiate (FadeOUT);
			go2.transform.SetParent (this.transform, false);
			yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (1.5f));//1.5f
			FPSPlayerComponnent.bulletTimeActive = false;

			GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().LoadMaster();
			yield return new WaitForSeconds (0.2f);
				
		} else
		{
			// Failure path: slow motion, the failure banner, then back to the master scene.
			if (missionFailed == true)
			{
				musicManager.instance.ChangeMusic(0);

				HealthSlider.value = 0;
				GamePrefs.lastMissionFailed = true;
				FPSPlayerComponnent.bulletTimeSpeed = 0.25f;
				FPSPlayerComponnent.bulletTimeActive = true;
				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(2.5f));

				FPSPlayerComponnent.zoomed = true;
				musicManager.instance.ChangeMusic(5);
				playerCamera.gameObject.AddComponent<SimpleBlit>().FilmStop();
				GameObject go = GameObject.Instantiate(MissionFailedPrefab);
				go.transform.SetParent(this.transform, false);
				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(3.5f));
				FPSPlayerComponnent.bulletTimeActive = false;

				GamePrefs.lastMissionFailed = true;

				yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));

				FPSPlayerComponnent.bulletTimeActive = false;
				GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().LoadMaster();
			} else
			{
				// still going
				yield return new WaitForSeconds(2);
			}

		}

	}

	public void _StartInstantiate(bool yes)
	{
		if (yes)
		{
			startInstantiate = true;
		}
	}
	/// <summary>
	/// One-minute challenge used by weapon tests. After a 2 s pause the count drops by one each
	/// second, from 59 to 0. At 0 it raises missionComplete and UPDT, so LateUpdate starts the end
	/// sequence.
	/// </summary>
	IEnumerator IEtimer(){
		timerObject.SetActive (true);
		Text textc = timerObject.GetComponentInChildren<Text> ();
		Slider slider = timerObject.GetComponentInChildren<Slider>();
		timecount = 59;
		textc.text = "0:" + timecount;
		slider.maxValue = timecount;
		slider.value = timecount;
		yield return new WaitForSeconds (2);

		while (timecount > 0) {
			timecount--;
			yield return new WaitForSeconds (1);
			textc.text = "0:" + timecount;
			slider.value = timecount;
		}
		textc.text = "0:0";
		missionComplete = true;
		UPDT = true;
	}

	/// <summary>
	/// The far clip plane is set to 0.021 so almost nothing renders during the intro, and the map
	/// is moved off screen to x = -600. The intro then counts introTime down in five one-second
	/// steps before restoring both.
	/// </summary>
	IEnumerator SetupHUD()
	{
		musicManager.instance.ChangeMusic(2);
		GameObject go = GameObject.Instantiate (FadeIN);
		go.transform.SetParent (this.transform, false);
		Vector3 startMapPos = MapHUD.GetComponent<RectTransform>().position;
		MapHUD.GetComponent<RectTransform>().position = new Vector3(-600f, startMapPos.y, 0);
		playerCamera.farClipPlane = 0.021f;
		introTime = 5;
		while (introTime > 0)
		{
			introTime -=1;
			yield return new WaitForSeconds (1.0f);
		}
		MapHUD.GetComponent<RectTransform>().position = startMapPos;

		if (this.IntroCam)
		{
			Destroy(this.IntroCam.gameObject);
		}
		this.film.SetActive(false);

		GameObject _startpause = GameObject.Instantiate (StartPause);
		_startpause.transform.SetParent (this.transform, false);

		androidCall.callAdvertismentString ("BeforeIntro");
		playerCamera.farClipPlane = 200;
		// The player and weapons objects are looked up by name here. Fire, Reload, Zoom and
		// _grenade all need these, so they only work after the intro.
		FPSPlayerComponnent = GameObject.Find ("FPS Player").GetComponent<FPSPlayer> ();
		playweapons = GameObject.Find ("FPS Weapons").GetComponent<PlayerWeapons> ();

		// Maximum health grows by 10 per player level. For example, a base of 100 at level 3 gives
		// 130, and the player starts at full health.
		FPSPlayerComponnent.maximumHitPoints = FPSPlayerComponnent.maximumHitPoints + 10 * GamePrefs.PlayerLevel;
		FPSPlayerComponnent.hitPoints =FPSPlayerComponnent.maximumHitPoints;
		hitpointsHud =  FPSPlayerComponnent.hitPoints;

		HealthSlider.maxValue = FPSPlayerComponnent.maximumHitPoints;
		// Setting both flags lets LateUpdate handle any events that piled up during the intro.
		UPDT = true;
		grace = true;

		HUDOBJ.SetActive (true);
		film.SetActive (false);
		// The value shown animates up from 0 because shownHealth starts at 0.
		countTo = StartCoroutine (CountTo ((int)FPSPlayerComponnent.hitPoints, playerEnergy));

		//tutorials
		if (GamePrefs._gameState == GamePrefs.GameState.StandardMission) {
			if (GamePrefs.currentMission < 1 & GamePrefs.missionProgress <1) {
				yield return new WaitForSeconds (5f);
				GameObject go3 = Instantiate (Tutorial1);
				go3.transform.SetParent (transform, false);
			}
		} else {
			if (GamePrefs._gameState == GamePrefs.GameState.TestWeapon) {

				StartCoroutine ("IEtimer");

			}
		}
	}

	/// <summary>
	/// Builds one "!!key***_value" string of player statistics and passes it to
	/// androidCall.flurryMap. Money is rounded down to whole thousands, so 12345 becomes 12000.
	/// </summary>
	void flurp()
	{
		string stats = "PlyStat";
		int tempmon = GamePrefs.money / 1000;
		tempmon = tempmon * 1000;
	
		//lista uspjesno poslanih parametara
		//1.
		stats += "!!total_gold***_" + GamePrefs.gold.ToString("000");
		//2.
		stats += "!!total_money1000***_" + tempmon.ToString("");
		//3.
		stats += "!!total_stars***_" + GamePrefs.getStarsCount().ToString("000");
		//4.
		stats += "!!ply_level***_" + GamePrefs.PlayerLevel.ToString("000");
		//5.
		stats += "!!GameServiceLogin***_" + (Social.localUser.authenticated + "");

		stats += "!!VerzijaBazeNivoa***_" + PlayerPrefs.GetString("version");
		androidCall.flurryMap(stats);

	}
	/// <summary>
	/// The level id is a mode prefix plus the mission number padded to three digits. For example,
	/// DefendMission 7 gives "B_007"; modes without a case keep "A_". flurp is sent 5 s after this
	/// event.
	/// </summary>
	void callflury()
	{
		string world = "A_";
		switch (GamePrefs._gameState)
		{
		case GamePrefs.GameState.StandardMission:
			world = "A_";
			break;
		case GamePrefs.GameState.DefendMission:
			world = "B_";
			break;
		case GamePrefs.GameState.SniperMission:
			world = "C_";
			break;
		case GamePrefs.GameState.TimeMission:
			world = "D_";
			break;
		case GamePrefs.GameState.TestWeapon:
			world = "T_";
			break;
		}

		GameSettings gamesetScript = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
		string levelId = world + GamePrefs.currentMission.ToString("000");

		string levelStart = "LevelStart!!level***" + levelId;
		levelStart += "!!gunSlot1***_" + levelId + "_" + gamesetScript.getWname(GamePrefs.currentWeapon1);
		levelStart += "!!gunSlot2***_" + levelId + "_" + gamesetScript.getWname(GamePrefs.currentWeapon2);
		levelStart += "!!eqSlot1***_" + levelId + "_" + gamesetScript.InventorySprites[GamePrefs.inventorySlot1].name;
		levelStart += "!!eqSlot2***_" + levelId + "_" + gamesetScript.InventorySprites[GamePrefs.inventorySlot2].name;
		levelStart += "!!eqSlot3***_" + levelId + "_" + gamesetScript.InventorySprites[GamePrefs.inventorySlot3].name;
		levelStart+="!!IzgubioIgraIsti***_"+ levelId+"_"+PlayerPrefs.GetInt ("playagain",0);
		androidCall.flurryMap(levelStart);

		//call flury after 5 seconds
		Invoke("flurp", 5f);
	}

	/// <summary>
	/// Started by LateUpdate when danger is raised. In ordinary modes it plays the go callout and
	/// uses 1 s waits; sniper and weapon-test modes use 0.1 s waits. It sets
	/// PointWalker.startMoving and polls until PointWalker.finished, then plays the danger callout
	/// one second later.
	/// </summary>
	IEnumerator Walker()
	{
		if (runinfinis)
			yield break;

		float waittime = 0.5f;
		if (GamePrefs._gameState != GamePrefs.GameState.SniperMission && GamePrefs._gameState != GamePrefs.GameState.TestWeapon)
		{
			// go go go
			gogoaudio();
			waittime = 1.0f;
		}else{
			waittime = 0.1f;
		}

		yield return new WaitForSeconds(waittime);

		PointWalker.startMoving = true;

		yield return new WaitForSeconds(waittime);
		while (PointWalker.finished == false)
		{
			yield return new WaitForSeconds(waittime);	
		}

		yield return new WaitForSeconds(1);
		// danger
		dangerAudio();

	}

	/// <summary>
	/// Only about one kill in five gets a voice line, when Random.value is above 0.8. The kill
	/// popup appears for every kill until the mission is complete.
	/// </summary>
	void killaudio()
	{
		if (Random.value > 0.8f) {
			if (GamePrefs._gameState == GamePrefs.GameState.world4) {
				
				// In world4, voice lines go through the radio source, following intercom noise
				// that starts 0.55 s later. Noise that is already playing is not restarted.
				if (!noiseItercom.isPlaying)
				{
					noiseItercom.PlayDelayed(intecomdelay);
				}

				audioVoiceRadio.clip = killSound [Random.Range (0, killSound.Length)];
				if (audioVoiceRadio.isPlaying) {
					audioVoiceRadio.PlayDelayed (1.25f);
				} else 
					audioVoiceRadio.PlayDelayed (1.25f);

			} else {
				audioVoiceNormal.clip = killSound [Random.Range (0, killSound.Length)];
				audioVoiceNormal.Play ();
			}}
		if (!missionComplete)
		{
			GameObject go = GameObject.Instantiate(killPrefab);
			go.transform.SetParent (this.transform, false);
		}
	}
	/// <summary>
	/// The label is written into dangerPrefab itself before the copy is made, so the text stays on
	/// the prefab until dangerAudio or another call changes it.
	/// </summary>
	void gogoaudio()
	{
		if (GamePrefs._gameState != GamePrefs.GameState.SniperMission &
		    GamePrefs._gameState != GamePrefs.GameState.world4) {
			audioVoiceRadio.clip = gogogSound [Random.Range (0, gogogSound.Length)];

			if (!ScreenManager.roomYes) {
				dangerPrefab.GetComponentInChildren<Text> ().text = "Go!";
			} else {
				dangerPrefab.GetComponentInChildren<Text> ().text = "Room cleared !";
			}

			var go = Instantiate(dangerPrefab);
			go.transform.SetParent (this.transform, false);

			if (GamePrefs._gameState == GamePrefs.GameState.world4) {

				if (!noiseItercom.isPlaying)
				{
					noiseItercom.PlayDelayed(intecomdelay);
				}

				audioVoiceRadio.clip = gogogSound [Random.Range (0, gogogSound.Length)];
				if (audioVoiceRadio.isPlaying) {
					audioVoiceRadio.PlayDelayed (1.0f);
				} else 
					audioVoiceRadio.PlayDelayed (voiceDelay);

			} else {
				audioVoiceNormal.clip = gogogSound [Random.Range (0, gogogSound.Length)];
				audioVoiceNormal.Play ();
			}}
	}
	/// <summary>
	/// Picks the win voice line: world4 plays it through the radio with intercom noise, and other
	/// modes use the normal source. The banner is "Time's Up!" for weapon tests and "You Win"
	/// otherwise, written into the prefab before the copy is made.
	/// </summary>
	void youwinaudio()
	{
		if (GamePrefs._gameState != GamePrefs.GameState.SniperMission)
		{
			if (GamePrefs._gameState == GamePrefs.GameState.world4)
			{

				if (!noiseItercom.isPlaying)
				{
					noiseItercom.PlayDelayed(intecomdelay);
				}

				audioVoiceRadio.clip = missionSound[Random.Range(0, missionSound.Length)];
				audioVoiceRadio.clip= missionSound[Random.Range(0, missionSound.Length)];
				if (audioVoiceRadio.isPlaying)
				{
					audioVoiceRadio.PlayDelayed(1.0f);
				}
				else
					audioVoiceRadio.PlayDelayed(voiceDelay);

			}
			else
			{
				audioVoiceNormal.clip = missionSound[Random.Range(0, missionSound.Length)];
				audioVoiceNormal.Play();
			}
		}
		else if (GamePrefs._gameState != GamePrefs.GameState.TestWeapon) {
			audioVoiceNormal.clip = missionSound[Random.Range(0, missionSound.Length)];
			audioVoiceNormal.Play();
		}
		if (GamePrefs._gameState == GamePrefs.GameState.TestWeapon)
		{
			MissionSuccsesPrefab.GetComponentInChildren<Text>().text = "Time's Up!";
		}
		else {

			MissionSuccsesPrefab.GetComponentInChildren<Text>().text = "You Win";
		}
		GameObject go = GameObject.Instantiate(MissionSuccsesPrefab);
		go.transform.SetParent(this.transform, false);
	}
	/// <summary>
	/// Does nothing once the mission has failed or been completed. The popup shows the name of the
	/// chosen clip.
	/// </summary>
	void dangerAudio()
	{
		if ((missionFailed == false) && (missionComplete == false))
		{
			if (GamePrefs._gameState == GamePrefs.GameState.world4)
			{
				if (!noiseItercom.isPlaying)
				{
					noiseItercom.PlayDelayed(intecomdelay);
				}

				audioVoiceRadio.clip = dangerSound[Random.Range(0, dangerSound.Length)];
				if (audioVoiceRadio.isPlaying)
				{
					audioVoiceRadio.PlayDelayed(1.25f);
				}
				else
					audioVoiceRadio.PlayDelayed(voiceDelay);

				dangerPrefab.GetComponentInChildren<Text>().text = audioVoiceRadio.clip.name;
			}
			else {
				audioVoiceNormal.clip = dangerSound[Random.Range(0, dangerSound.Length)];
				audioVoiceNormal.Play();
				dangerPrefab.GetComponentInChildren<Text>().text = audioVoiceNormal.clip.name;
			}
			GameObject go = GameObject.Instantiate(dangerPrefab);
			go.transform.SetParent(this.transform, false);
		}

	}
	/// <summary>
	/// Multi-kill callout plus its popup; outside world4 the voice is delayed 1.55 s.
	/// </summary>
	void multyAudio()
	{
		if (GamePrefs._gameState == GamePrefs.GameState.world4)
		{
			if (!noiseItercom.isPlaying)
			{
				noiseItercom.PlayDelayed(intecomdelay);
			}

			audioVoiceRadio.clip = multySounds[Random.Range(0, multySounds.Length)];
			if (audioVoiceRadio.isPlaying)
			{
				audioVoiceRadio.PlayDelayed(1.25f);
			}
			else
				audioVoiceRadio.PlayDelayed(voiceDelay);
		}
		else {
			audioVoiceNormal.clip = multySounds[Random.Range(0, multySounds.Length)];
			audioVoiceNormal.PlayDelayed(1.55f);
		}
		GameObject go = GameObject.Instantiate(MultiKillPrefab);
		go.transform.SetParent(this.transform, false);
	}
	/// <summary>
	/// Headshot callout plus its popup; outside world4 the voice is delayed 0.55 s.
	/// </summary>
	void headshootAudio()
	{
		if (GamePrefs._gameState == GamePrefs.GameState.world4)
		{
			if (!noiseItercom.isPlaying)
			{
				noiseItercom.PlayDelayed(intecomdelay);
			}
			audioVoiceRadio.clip = headshotSound[Random.Range(0, headshotSound.Length)];
			audioVoiceRadio.PlayDelayed(1.25f);
		}
		else {
			audioVoiceNormal.clip = headshotSound[Random.Range(0, headshotSound.Length)];
			audioVoiceNormal.PlayDelayed(0.55f);
		}
		GameObject go = GameObject.Instantiate(HeadShootPrefab);
		go.transform.SetParent(this.transform, false);

	}

	void LateUpdate()
	{
		// Escape toggles the pause menu, using the object named "PauseMenu" to tell whether it is
		// open.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (!GameObject.Find("PauseMenu"))
			{
				ShowPauseMenu();
			}else
				HidePauseMenu();
		}
		if (GamePrefs._gameState == GamePrefs.GameState.StandardMission)
		{
			if (GamePrefs._autofire)
			{
				autofireButton.SetActive(false);
			}
			else
			{
				autofireButton.SetActive(true);
			}
		}
		// Event handling runs only when a refresh was requested and the intro has finished. A
		// finished or failed mission is checked first, so nothing else is handled after that.
		if (UPDT & grace)
		{
			UPDT = false;
			// Once the end sequence runs (it clears missionComplete), later refreshes are skipped too.
			if (runinfinis) return;
			if (missionFailed == true || missionComplete == true)
			{
				Debug.Log("unknown" + HUDControl.ProtectedObjectValue);
				if (runinfinis == false)
				{
					runinfinis = true;
					StartCoroutine(countdownTimer());
				}
				if (runinfinis) return;
			}
			if (danger)
			{
				// danger start
				danger = false;
				if (!missionComplete)
				{
					StartCoroutine("Walker");
				}

			}

			// In the same refresh, a multi-kill takes priority over the single-kill callout.
			// zombieTemp is left unchanged, so the kill change is handled on a later refresh.
			if (multiKill >= 3)
			{
				multiKill = 0;
				multyAudio();
				GamePrefs.MultiKillsLastMission++;


			}
			else if (zombieTemp != zombieCount)
			{
				zombieTemp = zombieCount;
				// No kill callout is played when a headshot is pending, because the headshot
				// callout below plays instead.
				if (headShoot) {
					//Do nothing ;
				} else
				killaudio();

				if (GamePrefs.currentMission < 1) {
					TutorialGrenade = null;
				}

			}
			if (headShoot)
			{
				headShoot = false;
				headShootCount++;

				headshootAudio();
			}
			// A running count animation is stopped before a new one starts, so they never compete
			// for the slider.
			if (this.FPSPlayerComponnent.hitPoints != hitpointsHud)
			{
				if (countTo != null) StopCoroutine(countTo);
				countTo = StartCoroutine(CountTo((int)FPSPlayerComponnent.hitPoints, playerEnergy));
				if (this.hitpointsHud > this.FPSPlayerComponnent.hitPoints)
				{
					GameObject splat = GameObject.Instantiate(bloodSplat);
					splat.transform.SetParent(this.transform, false);

				}
				this.hitpointsHud = this.FPSPlayerComponnent.hitPoints;
				GamePrefs.EnergyCount = FPSPlayerComponnent.hitPoints;
				if (GamePrefs.EnergyCount < 70)
				{
					healthFailed = true;
				}

				if (GamePrefs.currentMission < 1) {
					HealthTut = null;
				}
			}
		}

		// The sniper reticle shows only while zoomed with weapon number 7.
		if (weaponsComponent.CurrentWeaponBehaviorComponent)
		{
			if (weaponsComponent.CurrentWeaponBehaviorComponent.weaponNumber == 7)
			{
				if (FPSPlayerComponnent.zoomed)
				{
					sniperzoomreticle.SetActive(true);
				}
				else {
					sniperzoomreticle.SetActive(false);
				}
			}
			else {
				sniperzoomreticle.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Moves the displayed health from shownHealth to target over duration (0.5 s) of unscaled
	/// time, so it still runs during pause and bullet time. For example, going from 100 to 80, it
	/// shows 90 at 0.25 s. Negative targets stop at 0, and the last step shows the exact target.
	/// </summary>
	IEnumerator CountTo(int target, Text currenttext)
	{
		int start = this.shownHealth;

		// don't go below zero
		if (target < 0)
		{
			target = 0;
		}
		float timer = 0;
		while (timer < this.duration)
		{
			float progress = timer / this.duration;
			this.shownHealth = (int)Mathf.Lerp(start, target, progress);
			currenttext.text = this.shownHealth + "";
			this.HealthSlider.value = this.shownHealth;
			yield return null;
			timer += Time.unscaledDeltaTime;
		}

		this.shownHealth = target;
		currenttext.text = this.shownHealth + "";
		this.HealthSlider.value = this.shownHealth;
	}
	/// <summary>
	/// Lets UI events start a coroutine by name, such as "_grenade".
	/// </summary>
	public void _corutinestring(string name)
	{
		StartCoroutine(name);
	}
	/// <summary>
	/// Disables the button, drops a grenade and uses one up. If none are left, the button is
	/// removed; otherwise a 15 s cooldown counts down in 0.1 s steps, shown with one decimal place.
	/// Both quest increments happen after the cooldown ends.
	/// </summary>
	IEnumerator _grenade()
	{

		grenade.GetComponent<Button>().interactable = false;
		grenade.GetComponentInChildren<Text> ().text = GamePrefs.InventoryList[5] + "";
		playweapons.DropSomething();
		grenadeText.SetActive(true);
		GamePrefs.InventoryList[5]--;

		if (GamePrefs.InventoryList[5] < 1)
		{
			Destroy(grenade.gameObject);
		}
		else
		{
			grenade.GetComponentInChildren<Text>().text = GamePrefs.InventoryList[5] + "";
			float cooldown = 15.0f;
			while (cooldown > 0)
			{
				cooldown -= 0.1f;
				yield return new WaitForSeconds(0.1f);
				grenadeText.GetComponent<Text>().text = cooldown.ToString("F1");
			}
			grenadeText.SetActive(false);
			grenade.GetComponent<Button>().interactable = true;
		}

		GPGinit.incrementQuest("QUEST_ID_2", 1);
		GPGinit.incrementQuest("QUEST_ID_3", 1);
	}
	public void CallWatter ()
	{
		Instantiate (WatterPrefab);
	}
	public void callTurret()
	{
		// Spawns the turret at turretLocation turned 180 degrees about Y and uses one of item 4.
		// This method does not check the count first.
		Instantiate(TurretPrefab, turretLocation.transform.position, Quaternion.Euler(0, 180, 0));
		GamePrefs.InventoryList[4]--;
	}
	/// <summary>
	/// Switches special ammo on or off whatever the argument is. When switched on, a loop refreshes
	/// the count every 0.55 s; when switched off, the loop stops and the panel is removed if no
	/// ammo is left.
	/// </summary>
	public void _SpecAmmoBB(bool yes)
	{
		GamePrefs._UseSpecialAmmo = !GamePrefs._UseSpecialAmmo;
		if (GamePrefs._UseSpecialAmmo)
		{
			StartCoroutine("_specAmmo");
		}
		else {
			StopCoroutine("_specAmmo");
			if (GamePrefs.InventoryList[7] < 1)
				Destroy(specialAmmoPanel.gameObject);
		}
	}

	IEnumerator _specAmmo()
	{

		while (GamePrefs._UseSpecialAmmo)
		{
			yield return new WaitForSeconds(0.55f);
			specialAmmoPanel.GetComponentInChildren<Text>().text = GamePrefs.InventoryList[7] + "";


		}
		if (GamePrefs.InventoryList[7] < 1)
		{
			GamePrefs._UseSpecialAmmo = false;
			Destroy(specialAmmoPanel.gameObject);
		}
	}
	/// <summary>
	/// Holding fire counts only while this HUD's Canvas is enabled; letting go always clears it.
	/// </summary>
	public void Fire(bool click)
	{
		if (click)
		{
			if (GetComponent<Canvas>().enabled) {
				FPSPlayerComponnent.GetComponent<InputControl>().fireHold = true;
			} else
				FPSPlayerComponnent.GetComponent<InputControl>().fireHold = false;
		}
		else
		{
			FPSPlayerComponnent.GetComponent<InputControl>().fireHold = false;
		}
	}

	public void Zoom()
	{
		if (FPSPlayerComponnent.zoomed) {
			FPSPlayerComponnent.zoomed = false;
		} else
			FPSPlayerComponnent.zoomed = true;
	}
	public void ValueChangeCheck()
	{
		// The slider value is used directly as the sniper camera's field of view in degrees.
		sniperCam.fieldOfView = zoomslider.value;

	}
	public void Reload(bool click)
	{
		if (click)
		{
			FPSPlayerComponnent.GetComponent<InputControl>().reloadPress = true;
		}
		else
		{
			FPSPlayerComponnent.GetComponent<InputControl>().reloadPress = false;
		}
	}

	public void ShowPauseMenu()
	{
		// The object is named so that LateUpdate and OnApplicationPause can find it. It is not
		// parented to the HUD.
		GameObject go = GameObject.Instantiate(PauseMenu);
		go.name = "PauseMenu";
		// Time stands still while the menu is open; closing it or leaving the level lets it run again.
		Time.timeScale = 0;
	}
	public void HidePauseMenu()
	{
		Destroy(GameObject.Find("PauseMenu"));
		Time.timeScale = 1;
	}
	public void ShowSaveMePanel()
	{
		GameObject go = GameObject.Instantiate(SaveMePanel);
		go.transform.SetParent(this.transform,false);
		go.name = "SaveMe";
	}
	public void StopIntro()
	{
	}

	public void HealthTutorial()
	{
		GameObject go = Instantiate(HealthTut);
		go.transform.SetParent(this.transform, false);
	}

	private void OnApplicationPause(bool pauseState)
	{
			// Sending the app to the background opens the pause menu unless one is already open.
			// Coming back leaves the menu open.
			if (pauseState)
			{
				if (!GameObject.Find("PauseMenu"))
				{
					ShowPauseMenu();
				}
			}
	}
}
