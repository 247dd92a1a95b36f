/*
 * Drives the mission-results screen from the static GamePrefs counters of the mission just played.
 * Two seconds after Start, CalculateLevel sets the title, lights newly earned stars and gathers
 * their XP and a star cash factor in fields. It then calls CalculateScore, which works out cash,
 * offers a video bonus, starts a count-up for each figure and calls saveprefs. The count-ups run
 * as parallel coroutines that share the score, counting and cashcount fields, so one audio source
 * serves them all. When the object is disabled, it reports leaderboard, achievement and quest
 * progress and sends one analytics string describing how the mission ended.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Statistics : MonoBehaviour
{
    public GameObject missionSelect;
    public AudioSource CoinAudio;
    public AudioClip audioCount;
    public static int videoRewardMoney=0;//svi ga mogu promeinti, ali promenu videti samo u screenu..
	public Text TittleText;
	public Text EnemiesKilled;
	public Text Headshots;
	public Text BulletsFired;
	public Text StarCount;
	public Text ExperienceAdd;
	public Text MoneyKills;
	public Text MoneyHeadshots;
	public Text MoneyMulti;
	public Text MoneyStarsCombo;
	public Text xpKills;
	public Text xpHeadshots;
	public Text xpMulti;
	public Text xpStarsCombo;
	public Text MoneyEarned;
    private SmokeTest.MainGui smoketestComponentMainUI;
	/// <summary>
	/// Newly earned stars only. CalculateLevel increments it and StarCount shows it. OnDisable also
	/// sends it to analytics, and CalculateLevel's reset block leaves it untouched.
	/// </summary>
	int countingStars = 0;
	private int oldXP;
	private int newXP;
	private int newMoney;
    private int newGold;


	/// <summary>
	/// Per-source cash amounts and the star cash factor. CalculateLevel zeroes them before each
	/// calculation.
	/// </summary>
	private int killsMoney;
	private int headMoney;
	private int multiMoney;
	private float starFactor;

	// Final calculation
	private int TotalMoney;
    private float TotalMoneyStart;

    /// <summary>
    /// CountTo overwrites this with 1.5 every time it runs, so a value set in the Inspector has no
    /// effect on the count-up length.
    /// </summary>
    public float duration=2.0f;
	/// <summary>
	/// The running count-up value, shared by every CountTo coroutine; each new count starts from
	/// whatever value the last one left here.
	/// </summary>
	private int score = 0;
	private int tempscore = 0;
	private AudioSource cashcount;
	// Counts still running: they share cashcount, so only the last one to end stops it.
	private int counting;
    public GameObject str1;
    public GameObject str2;
    public GameObject str3;
    
    public GameObject rewardVideoButt;
    public Text rewardVideoTEXT;
    public GameObject videorewardplus;
    public Text plusrewardVideoTEXT;
    
    /// <summary>
    /// The ad call is made as soon as the screen opens. Results are calculated only after the
    /// two-second wait.
    /// </summary>
    IEnumerator Start()
	{
        androidCall.callAdvertismentString( "MissionResultOpen");
        videorewardplus.SetActive(false);
        yield return new WaitForSeconds(2f);
        CalculateLevel();
		currentMissionValues.missionstarted=0;//ne broji se kao start misije, ugasen je tajmer i mogu mirno da se racunaju rezultati.
    }
	void OnEnable()
	{

    }
    /// <summary>
    /// Hides the offer so it cannot be pressed twice, then asks the androidCall on the object named
    /// Ads for an "afterlevel" video. This class never adds videoRewardMoney to the saved money
    /// itself.
    /// </summary>
    public void _ShowRewardVideo()
    {
        rewardVideoButt.SetActive(false);
        GameObject.Find("Ads").GetComponent<androidCall>().showVideoForBroji(false,"afterlevel");
    }
    /// <summary>
    /// Only stars not already flagged in starTemp award anything. Star XP shares are 20%, 30% and
    /// 50% of GameSettings.PlayerExp(), e.g. 1000 gives 200, 300 and 500. The star cash factor
    /// starFactor adds 0.2, 0.3 and 0.5, so three new stars make 1.0.
    /// </summary>
    private void CalculateLevel()
	{
        smoketestComponentMainUI = GameObject.Find("_GamePrefs").GetComponent<SmokeTest.MainGui>();
		if (GamePrefs.lastMissionFailed)
		{
			TittleText.text = "Mission failed";
		}
		else
		{
			TittleText.text = "Mission " + GamePrefs.currentMission + "  score";
		}
		// Loads the saved star flags first, because the starTemp checks below treat a star as
		// already earned when its flag is set.
		GamePrefs.LoadSavedStars();
		oldXP = 0; newXP = 0; newMoney = 0;
        killsMoney = 0; headMoney = 0; multiMoney = 0; starFactor = 0; TotalMoney = 0;
        oldXP = GamePrefs.experience;
        // Stars earned on earlier runs turn yellow at once. Stars earned for the first time are
        // also outlined further down.
        if (GamePrefs.starTemp1 && str1) { str1.GetComponent<Image>().color = Color.yellow; }
        if (GamePrefs.starTemp2 && str2) { str2.GetComponent<Image>().color = Color.yellow; }
        if (GamePrefs.starTemp3 && str3) { str3.GetComponent<Image>().color = Color.yellow; }
        if (GamePrefs.lastMissionFailed)
		{
            Debug.LogWarning("MISSION FAILED" +GamePrefs.currentMission);
            // A failed mission earns no star XP, only 3 per headshot plus 1 per kill; for example,
            // 4 headshots and 10 kills give 22.
            newXP =  GamePrefs.headshotsLastMission * 3 + GamePrefs.EnemiesKilledLastMission;
            GamePrefs._selectedMission = GamePrefs.currentMission;
        }
		else
		{
            float playerExp = GameSettings.PlayerExp();
            Debug.Log("pnt" + (playerExp));
            GamePrefs._selectedMission = GamePrefs.currentMission;

            Debug.Log("Current Mission" + GamePrefs.currentMission);
			if (!GamePrefs.starTemp1)
			{
                Debug.Log(GamePrefs.starTemp1 + "Star1"+ GamePrefs.star1[GamePrefs.currentMission]);
                if (GamePrefs.star1[GamePrefs.currentMission])
				{
                    // Gold comes only from a first-time star 1, at 2 × goldMultiplyer. saveprefs
                    // adds it only when the mission did not fail.
                    newGold = (2 * GamePrefs.goldMultiplyer);
                    // A first-time star 1 switches the selected mission from the current mission
                    // to GamePrefs.missionProgress.
                    GamePrefs._selectedMission = GamePrefs.missionProgress;
                    newXP += (int)(playerExp * 0.2f);
					str1.GetComponent<Outline>().enabled=true;
					str1.GetComponent<Image>().color = Color.yellow;
                    Debug.Log("Star1 pnt" + newXP);

                    starFactor += 0.2f;
					countingStars++;
					// Each newly earned star adds 1 to both star quests, whatever the player's
					// sign-in state.
					GPGinit.incrementQuest( "QUEST_ID_STARS_A", 1);
					GPGinit.incrementQuest( "QUEST_ID_STARS_B", 1);
                }
			}
			if (!GamePrefs.starTemp2 && GamePrefs.star2[GamePrefs.currentMission])
			{
                newXP += (int)(playerExp * 0.3f);
				str2.GetComponent<Outline>().enabled=true;
				str2.GetComponent<Image>().color = Color.yellow;
                Debug.Log("Star2 pnt" + newXP);
                starFactor += 0.3f;
				countingStars++;
				GPGinit.incrementQuest( "QUEST_ID_STARS_A", 1);
				GPGinit.incrementQuest( "QUEST_ID_STARS_B", 1);
            }
			if (!GamePrefs.starTemp3)
			{
                Debug.Log(GamePrefs.starTemp2 + "Star3" );
                if (GamePrefs.star3[GamePrefs.currentMission])
				{
                    newXP += (int)(playerExp * 0.5f);
                    str3.GetComponent<Image>().color = Color.yellow;
					str3.GetComponent<Outline>().enabled=true;
                    Debug.Log("Star3 pnt" + newXP);

        starFactor += 0.5f;
					countingStars++;
					GPGinit.incrementQuest( "QUEST_ID_STARS_A", 1);
					GPGinit.incrementQuest( "QUEST_ID_STARS_B", 1);
                }
			}
            // Kill and headshot XP is added on success as well, using the same formula as the
            // failed branch.
            newXP = newXP + (GamePrefs.headshotsLastMission * 3 + GamePrefs.EnemiesKilledLastMission);
        }
 		CalculateScore();
	}
    private void CalculateScore()
	{
        // Each call starts its own coroutine, so all these figures animate at the same time;
        // MultiKillsLastMission is shown in the BulletsFired text.
        CountToTarget(GamePrefs.EnemiesKilledLastMission, EnemiesKilled, false);
        CountToTarget(GamePrefs.headshotsLastMission, Headshots, false);
        CountToTarget(GamePrefs.MultiKillsLastMission, BulletsFired, false);
        CountToTarget(countingStars, StarCount, false);
        float moneyMultiplier = GameSettings.MoneyMultyplier();
        // TotalMoney is still 0 here, because CalculateLevel reset it, so the base is 200 ×
        // multiplier; a multiplier of 1.5 gives 300.
        float starMoneyBase = (TotalMoney + 200) * (moneyMultiplier);
        // Kills pay 1, headshots 3 and multikills 5, each times the multiplier and truncated. At
        // 1.5, 10 kills give 15, 4 headshots give 18 and 1 multikill gives 7 (7.5 cut down).
        killsMoney = (int)(GamePrefs.EnemiesKilledLastMission * moneyMultiplier);
        headMoney = (int)(GamePrefs.headshotsLastMission * 3 * moneyMultiplier);
        multiMoney = (int)(GamePrefs.MultiKillsLastMission * 5 * moneyMultiplier);
        // Star cash is starMoneyBase times the star factor, e.g. 300 × 0.5 = 150.
        float starMoney = starMoneyBase * starFactor;
		// The XP column shows the raw points without the money multiplier. The star entry is
		// optional and is skipped when no Text is assigned.
		xpKills.text=GamePrefs.EnemiesKilledLastMission + "";
		xpHeadshots.text=(GamePrefs.headshotsLastMission * 3) + ""; 
		xpMulti.text=(GamePrefs.MultiKillsLastMission * 5) + "";
        if (xpStarsCombo)
        {
            xpStarsCombo.text = (starMoneyBase * starFactor) + "";

        }

        CountToTarget(killsMoney, MoneyKills, true);
        CountToTarget(headMoney, MoneyHeadshots, true);
        CountToTarget(multiMoney, MoneyMulti, true);
        CountToTarget((int)starMoney, MoneyStarsCombo, true);
        // With the numbers above the total is 15 + 18 + 7 + 150 = 190.
        TotalMoney = killsMoney + headMoney + multiMoney + (int)starMoney;
        newMoney = TotalMoney;
        if (androidCall.imaRewardVideo)
        {
            // The offered video bonus is half the mission cash, truncated, so 190 gives 95.
            videoRewardMoney = (int)(newMoney * 0.5f);
            rewardVideoTEXT.text = "Watch video to get " + videoRewardMoney.ToString() + " cash!";
            plusrewardVideoTEXT.text = "+ " + videoRewardMoney +"";
            rewardVideoButt.SetActive(true);
            androidCall.flurryMap("RewardDugmePrikazano!!pozicija***afterlevel");
        }
        else
        {
            rewardVideoButt.SetActive(false);
        }
        CountToTarget(TotalMoney, MoneyEarned, true);
        float newPoints = GamePrefs.EnemiesKilledLastMission+  (GamePrefs.headshotsLastMission * 3) +  (GamePrefs.MultiKillsLastMission * 5) + starMoneyBase*starFactor;
        // This is added to the XP gathered in CalculateLevel, whose kills and headshots it already
        // holds, so they count once. E.g. 10 kills, 4 headshots, 1 multikill and 300 × 0.5 give
        // 10 + 12 + 5 + 150 = 177, plus the new stars' XP.
        newXP += (int)newPoints - (GamePrefs.headshotsLastMission * 3 + GamePrefs.EnemiesKilledLastMission);
        CountToTarget(newXP, ExperienceAdd, false);
        // Saving happens right away, while the count-ups are still animating; the saved amounts
        // are the final ones, not the displayed ones.
        saveprefs();
	}
	private void CountToTarget(int target, Text currenttext, bool currency)
	{
        // Requests a stop of "CountTo" by name before starting the next count-up.
        StopCoroutine("CountTo");
		StartCoroutine(CountTo(target, currenttext, currency));
	}
	private IEnumerator CountTo(int target, Text currenttext, bool currency)
	{
        // A zero or negative target returns before counting is touched, so that Text keeps
        // whatever it showed before.
        if(target<=0)
        {
            yield break;
        }
		if (!cashcount)
			cashcount = GetComponent<AudioSource>();

		// The shared score is the starting point, so a count may run up or down from the previous
		// count's result.
		int start = score;
		counting++;
        duration = 1.5f;
		int difference = Mathf.Abs(score - target);
		// Gaps under 2 skip the animation. There is one short sound tick per unit with 0.2 s
		// between ticks, and the loop is switched off only when no other count is running.
		if (difference < 2)
		{
			if (counting == 1)
				cashcount.loop = false;
			while (difference > 0)
			{
				yield return new WaitForSeconds(0.1f);
				difference--;
				cashcount.Play();
				yield return new WaitForSeconds(0.1f);
			}
		}
		else
		{

			// Larger gaps play the sound on loop and interpolate linearly over duration. For
			// example, 0 to 100 over 1.5 s shows about 50 after 0.75 s.
			cashcount.loop = true;
			cashcount.Play();
			float timer = 0;
			while (timer < duration)
			{
				float progress = timer / duration;
				score = (int)Mathf.Lerp(start, target, progress);
				currenttext.text = score + " ";
				if (!currency)
				{
					currenttext.text = score + " ";
				}
				else
				{
					// The "D" format prints the integer as plain digits without group separators.
					currenttext.text = score.ToString("D");
				}
				if (score != tempscore)
				{
					tempscore = score;
				}

				// The loop sound stops as soon as the displayed value reaches the target, which
				// can happen before the timer runs out.
				if (target == score)
				{
					cashcount.loop = false;
					cashcount.Stop();
				}
				yield return null;
				timer += Time.deltaTime;
			}
		}
		// The decrement happens on both paths. Only the last count to finish stops the shared
		// sound.
		if (--counting == 0)
			cashcount.Stop();
		// Lerp never reaches progress 1 inside the loop, so the exact target is written here.
		score = target;
		if (!currency)
		{
			currenttext.text = score + "";
		}
		else
		{
			currenttext.text = score.ToString("D");
		}
    }
	void OnDisable()
	{
        // Calls savescoresbtn(true) on the getScores component of the object named FACEBOOK, then
        // restores music track 1.
        GameObject.Find("FACEBOOK").GetComponent<getScores>().savescoresbtn(true);
        rewardVideoButt.SetActive(false);

        musicManager.instance.ChangeMusic(1);
        androidCall.callAdvertismentString( "MissionResultClose");
        sendAchivements ();
		// Achievements are always reported; quests are sent only while CloudSaver reports a
		// signed-in user.
		if (CloudSaver.cloudsaverinstance.userSignedIn)
			sendQuests ();
		GameSettings loadScripts = GameObject.Find ("_GamePrefs").GetComponent<GameSettings> ();
		string resultValue;
		if (GamePrefs.cancel)
			resultValue = "cancel";
		else if (GamePrefs.lastMissionFailed)
			resultValue = "lose";
		else
			resultValue = "win";
		// Money and fired bullets are rounded down to buckets for analytics: 2750 cash becomes
		// 2000, and 345 bullets become 300.
		int money = newMoney / 1000;
		money *= 1000;
		int mass = GamePrefs.firedBullets / 100;
		mass *= 100;
		string GAMESTATE = "A_";
		// Each game state maps to a one-letter prefix; any state not listed, such as MiniGun, gets
		// "i_".
		switch (GamePrefs._gameState) {
        
		case GamePrefs.GameState.StandardMission:
			GAMESTATE = "A_";
			break;
		case GamePrefs.GameState.DefendMission:
			GAMESTATE = "B_";
			break;
		case GamePrefs.GameState.SniperMission:
			GAMESTATE = "C_";
			break;
		case GamePrefs.GameState.TimeMission:
			GAMESTATE = "D_";
			break;
		case GamePrefs.GameState.TestWeapon:
			GAMESTATE = "T_";
			break;
		default:
			GAMESTATE = "i_";
			break;
        
		}
		// The mission number is zero-padded to three digits, so sniper mission 8 gives "C_008".
		string _PARAMETARMISON = GAMESTATE + GamePrefs.currentMission.ToString ("000");
		string flurryMap_DATA = "LevelEnd!!";
		// The result is one string of "!!"-separated entries, each a key, "***", then "_" +
		// mission tag + "_" + value, for example
		// "LevelEnd!!_endWith***_C_008_win!!endSpawnPoint***_C_008_3".
		flurryMap_DATA = flurryMap_DATA + "_endWith***_" + _PARAMETARMISON + "_" + resultValue;
		flurryMap_DATA = flurryMap_DATA + "!!endSpawnPoint***_" + _PARAMETARMISON + "_" + PlayerPrefs.GetInt ("lastspawnpoint").ToString ("");
		flurryMap_DATA = flurryMap_DATA + "!!money1000***_" + _PARAMETARMISON + "_" + money.ToString ("000");
		flurryMap_DATA = flurryMap_DATA + "!!stars***_" + _PARAMETARMISON + "_" + countingStars.ToString ("000");
		flurryMap_DATA = flurryMap_DATA + "!!gold***_" + _PARAMETARMISON + "_" + newGold.ToString ("");
		flurryMap_DATA = flurryMap_DATA + "!!firedBullets100***_" + _PARAMETARMISON + "_" + mass.ToString ("000");
		flurryMap_DATA = flurryMap_DATA + "!!Presao_IzgubioIgraIsti***_" + _PARAMETARMISON + "_" + PlayerPrefs.GetInt ("playagain", 0);
		flurryMap_DATA = flurryMap_DATA + "!!ZombieKilled***_" + _PARAMETARMISON + "_" + GamePrefs.EnemiesKilledLastMission.ToString ("000");
		flurryMap_DATA = flurryMap_DATA + "!!Headshoots***_" + _PARAMETARMISON + "_" + GamePrefs.headshotsLastMission.ToString ("000");
		flurryMap_DATA = flurryMap_DATA + "!!Multikills***_" + _PARAMETARMISON + "_" + GamePrefs.MultiKillsLastMission.ToString ("000");
		androidCall.flurryMap (flurryMap_DATA);

    }

	private void sendAchivements()
	{
		// The leaderboard gets this mission's kill count, not a running total.
		GPGinit.ReportScore( GamePrefs.EnemiesKilledLastMission, "LEADERBOARD_ID_KILLS");

		// A missionProgress of exactly 1 reports the achievement at 100.
		if (GamePrefs.missionProgress == 1) {
			GPGinit.ReportAchivement( 100, "ACHIEVEMENT_ID_BREAK_THE_ICE");
		}
		// Each call passes this mission's count, a target and a float to GPGinit, which works out
		// the percentage; several calls feed the same counter into different tiers.
		GPGinit.ReportAndCalcAchivementPercent( GamePrefs.EnemiesKilledLastMission, 500, 500f, "ACHIEVEMENT_ID_KILLS_1");
		GPGinit.ReportAndCalcAchivementPercent( GamePrefs.EnemiesKilledLastMission, 5000, 500f, "ACHIEVEMENT_ID_KILLS_1");
		GPGinit.ReportAndCalcAchivementPercent( GamePrefs.EnemiesKilledLastMission, 500000, 500f, "ACHIEVEMENT_ID_KILLS_2");
		GPGinit.ReportAndCalcAchivementPercent( GamePrefs.EnemiesKilledLastMission, 1000000, 1000f, "ACHIEVEMENT_ID_KILLS_3");
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.headshotsLastMission, 1000, 1000f, "ACHIEVEMENT_ID_HEADSHOTS_1");
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.headshotsLastMission, 5000, 500f, "ACHIEVEMENT_ID_HEADSHOTS_1");
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.headshotsLastMission, 100000, 1000f, "ACHIEVEMENT_ID_HEADSHOTS_2");
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.headshotsLastMission, 1000000, 1000f, "ACHIEVEMENT_ID_HEADSHOTS_3");
		// A missionProgress above 50 reports the no-skip achievement as 100 of 100.
		if (GamePrefs.missionProgress > 50) 
		{
			GPGinit.ReportAndCalcAchivementPercent(100 , 100, 0.0f, "ACHIEVEMENT_ID_NO_SKIP");
		}
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.grenadeKillsLastMission, 500, 500f, "ACHIEVEMENT_ID_PROJECTILE_1");
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.grenadeKillsLastMission, 5000, 500f, "ACHIEVEMENT_ID_PROJECTILE_2");
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.grenadeKillsLastMission, 50000, 500f, "ACHIEVEMENT_ID_PROJECTILE_3");
		GPGinit.ReportAndCalcAchivementPercent(GamePrefs.grenadeKillsLastMission, 100000, 100f, "ACHIEVEMENT_ID_PROJECTILE_4");
        GPGinit.ReportAndCalcAchivementPercent(GamePrefs.pistolKillsLastMition, 1000, 1000f, "ACHIEVEMENT_ID_PISTOL_1");
        GPGinit.ReportAndCalcAchivementPercent(GamePrefs.pistolKillsLastMition, 5000, 500f, "ACHIEVEMENT_ID_PISTOL_2");


        Debug.LogWarning("SAVING Achivements... EVERYTHING SHOULD BE FINE BY NOW");
	}

	private void sendQuests()
	{
        Debug.LogWarning(">>>>>START SAVING Quests... EVERYTHING SHOULD BE FINE BY NOW");

        GPGinit.incrementQuest("QUEST_ID_KILLS", GamePrefs.EnemiesKilledLastMission);
		GPGinit.incrementQuest("QUEST_ID_HEADSHOTS", GamePrefs.headshotsLastMission);
		GPGinit.incrementQuest("QUEST_ID_PISTOL_A", GamePrefs.pistolKillsLastMition);
        GPGinit.incrementQuest("QUEST_ID_PISTOL_B", GamePrefs.pistolKillsLastMition);
        // Kill, headshot and pistol quests grow by this mission's counts every time; the
        // completion quest grows only when the mission did not fail.
        if (!GamePrefs.lastMissionFailed) {
			GPGinit.incrementQuest("QUEST_ID_COMPLETE_MISSIONS", 1);
        }
        Debug.LogWarning("STILL SAVING Quests... W");
        GPGinit.incrementQuest("QUEST_ID_KILLS_B", GamePrefs.EnemiesKilledLastMission);
        GPGinit.incrementQuest("QUEST_ID_KILLS_C", GamePrefs.EnemiesKilledLastMission);
    }

    public void saveprefs()
    {
		if (!GamePrefs.lastMissionFailed) {
			GamePrefs.gold += newGold;
		}

        // The cash, already scaled by GameSettings.MoneyMultyplier, is multiplied again by
        // GamePrefs.moneyMultiplyer before it is banked.
        GamePrefs.money += newMoney*GamePrefs.moneyMultiplyer;
        GamePrefs.experience = oldXP + newXP;
		// The level grows with the square root of XP and is truncated: 100 XP gives level 2, 400
		// XP gives 3 and 2500 XP gives 6.
		GamePrefs.PlayerLevel = (int)(0.1f * Mathf.Sqrt(GamePrefs.experience) + 1); 
		PlayerPrefs.SetInt("experience", GamePrefs.experience);
        PlayerPrefs.SetInt ("PlayerLevel", GamePrefs.PlayerLevel);
		PlayerPrefs.SetInt("gold", GamePrefs.gold);
		PlayerPrefs.SetInt("money", GamePrefs.money);
		PlayerPrefs.SetInt("experience", GamePrefs.experience);
		// The saved headshot total is the stored total plus this mission's headshots;
		// GamePrefs.headshotsT itself is not updated here.
		PlayerPrefs.SetInt("headshotsT", GamePrefs.headshotsT + GamePrefs.headshotsLastMission);
		PlayerPrefs.SetInt("enemieskilled", GamePrefs.enemieskilled);
		PlayerPrefs.SetInt("didntloseAnyHealth", GamePrefs.didntloseAnyHealth);
		PlayerPrefs.SetInt("grenadeKills", GamePrefs.grenadeKills);
		PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);
        Debug.LogWarning("saving prefs... EVERYTHING SHOULD BE FINE BY NOW");
        // PlayerPrefs are flushed to disk before the cloud auto-save is triggered.
        PlayerPrefs.Save();
        Debug.LogWarning("Save... ");
        CloudSaver.AutoSaveForAll();
        Debug.LogWarning("GPGinit... ");
    }
}
