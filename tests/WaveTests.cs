// Mission jobs: waves, enemies and damage, in-mission items, the test launcher, and their rules.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the game through the GameTest helpers (StartMenu, Run, Wait, WaitFor, Find,
/// Get) and then checks the scene, GamePrefs and the log. Run steps are strings that click, type or
/// wait, and a click the game refuses shows up as a log line rather than as an exception.
/// </summary>
public class WaveTests : GameTest
{
    /// <summary>
    /// The WaveManager is looked up again on every access, so it reads as null before a level has
    /// loaded and after the player leaves one. For this reason the helpers wait on it instead of
    /// keeping a reference.
    /// </summary>
    static WaveManager Waves => UnityEngine.Object.FindObjectOfType<WaveManager>();

    /// A saved game with `won` missions won, a second weapon, and medkits, adrenaline and drones in the slots.
    void SavedGame(int won)
    {
        StartMenu();
        // Missions 0 to won-1 are marked through SetStars with only its first flag set.
        for (int i = 0; i < won; i++) GamePrefs.SetStars(i, true, false, false);
        GamePrefs.currentWeapon2 = 2;
        // These indices are read back later in the file: index 1 holds two medkits, index 3 one
        // adrenaline, index 4 two drones and index 5 three grenades. Only slots 1, 3 and 4 are
        // equipped below, so the grenades are held but not equipped.
        GamePrefs.InventoryList = new[] { 0, 2, 0, 1, 2, 3, 0, 0 };
        GamePrefs.inventorySlot1 = 1; GamePrefs.inventorySlot2 = 3; GamePrefs.inventorySlot3 = 4;
        // The prefs are written before Restart so that the restarted game loads them. The tests
        // later read the "InventoryList" string from PlayerPrefs, which is where this save ends
        // up.
        GamePrefs.savePrefs();
        Restart();
        Wait(1);
    }

    /// <summary>
    /// After Play there is an eight-second wait, then the primary weapon is chosen and fire is held
    /// down, so the player shoots from the start.
    /// </summary>
    void Play(string level) => Run("click " + level, "click Play", "wait 8", "click Primary", "click \"HUD Control\" HUDControl.Fire true");

    /// The level with the player at a mission of a world, as the menu starts it; up to the wave manager's start.
    void Level(int mission, GamePrefs.GameState state = GamePrefs.GameState.StandardMission)
    {
        StartMenu();
        GamePrefs.currentMission = mission;
        GamePrefs._gameState = state;
        Get<ScreenManager>("_GamePrefs").StartLoading("CityHuge");
        // The helper returns as soon as both the wave manager and the player exist, so it leaves
        // before the waves have read their settings row.
        Assert.True(WaitFor(() => Waves && GameObject.Find("FPS Player"), 5));
    }

    /// <summary>
    /// The result has one entry per spawner of the wave, in spawner order, so a whole wave can be
    /// compared against an array.
    /// </summary>
    static int[] Spawned(int wave, Func<NpcSpawner, int> f) => Waves.waves[wave].NpcSpawners.Select(f).ToArray();

    [Fact]
    public void WavesFollowTheRowAndTheLastOneEndsTheMissionAfterTheBoss()
    {
        SavedGame(10);
        Run("click Level12");
        // With ten missions won, the Level12 button stays locked and the click only writes to the
        // log.
        Assert.Contains("Level12 has no interactable button", Log);
        Play("Level2");
        Get<FPSPlayer>("FPS Player").goodeMode(true);
        Assert.NotNull(Find("WayPoints").GetComponent<WaypointGroup>());
        // Row "3 2 4 2 3 2 4 2 1 1": a pair per spawner, the level spawner (the third) from the last pair; staggered.
        Assert.Equal(new[] { 3, 4, 1 }, Spawned(0, s => s.NpcsToSpawn));
        // The second numbers of pairs 1, 2 and 5 give the loads: (3,2), (4,2) and (1,1).
        Assert.Equal(new[] { 2, 2, 1 }, Spawned(0, s => s.maxActiveNpcs));
        Assert.Equal(new[] { 0f, 0.25f, 0.5f }, Waves.waves[0].NpcSpawners.Select(s => s.spawnDelay));
        // The wave total is the sum of the spawner counts: 3 + 4 + 1 = 8.
        Assert.Equal(8, Waves.NpcsToSpawn);
        var boss = Find("SpecialBoss");
        // The boss may take up to 150 seconds to appear. It shows during the fourth wave
        // (waveNumber 3), and by then at least 30 zombies are down.
        Assert.True(WaitFor(() => boss.activeSelf, 150));
        Assert.Equal(3, Waves.waveNumber);
        Assert.True(HUDControl.zombieCount >= 30);
        Assert.False(HUDControl.missionComplete);
        // The mission is not complete while the boss is alive. Only afterwards does the game
        // return to _MasterLevel and log missionComplete.
        Assert.True(WaitFor(() => Scene == "_MasterLevel", 60));
        Assert.Contains("HUDControl.missionComplete = true", Log);
    }

    [Fact]
    public void AZombiePatrolsChasesAlertsAndTakesHitsByBodyPart()
    {
        StartMenu();
        Wait(1);
        Play("Level0");
        var e = Find("PatrolZombie").GetComponent<StatePatternEnemy>();
        var visits = new System.Collections.Generic.List<int>();
        WaitFor(() =>
        {
            // A destination within 0.1 units of a waypoint counts as that waypoint. A destination
            // that matches none gives -1, and that is recorded too.
            int i = Array.FindIndex(e.wayPoints, w => (w.position - e.navMeshAgent.destination).sqrMagnitude < 0.01f);
            // Only changes of target are recorded, so lingering at one point adds nothing.
            if (visits.Count == 0 || visits[^1] != i) visits.Add(i);
            return visits.Count == 4;
        }, 40);
        // After the third point the zombie heads back to the first one.
        Assert.Equal(new[] { 0, 1, 2, 0 }, visits);
        var player = Find("FPS Player").transform;
        e.chaseTarget = player;
        e.currentState = e.chaseState;
        Wait(1);
        // The z values are compared after rounding to one decimal place.
        Assert.Equal(player.position.z, e.navMeshAgent.destination.z, 1);
        e.currentState.ToAlertState();
        var facing = e.transform.rotation;
        Wait(1);
        Assert.IsType<AlertState>(e.currentState);
        Assert.True(e.navMeshAgent.isStopped);
        // In the alert state the zombie stops and turns in place. After about three seconds it
        // falls back to patrolling.
        Assert.NotEqual(facing, e.transform.rotation);
        Wait(3.1f);
        Assert.IsType<PatrolState>(e.currentState);
        // Looking away, it is gone when it reaches its next point, unhurt.
        Find("FPS Camera").transform.rotation = Quaternion.Euler(0, 180, 0);
        var body = e.GetComponent<CharacterDamage>();
        float hp = body.hitPoints;
        // "!e" uses Unity's check for a destroyed object.
        Assert.True(WaitFor(() => !e, 20));
        Assert.Equal(hp, body.hitPoints);

        var z = CharacterDamage.Living().First(c => c.hitPoints >= 100);
        float full = z.hitPoints;
        Part<HITligaments>(z, "LeftArm").ApplyDamage(10);
        // Each limb hit scales the current hit points by 0.75, whatever the damage passed in. For
        // example, 100 becomes 75.
        Assert.Equal(full * 0.75f, z.hitPoints);
        Part<HITligaments>(z, "LeftLeg").ApplyDamage(10);
        // A second limb hit gives 0.75 × 0.75 = 0.5625 of full, so 100 becomes 56.25. The leg hit
        // also sets the agent speed to 0.3 × 2.5 = 0.75.
        Assert.Equal(full * 0.5625f, z.hitPoints);
        Assert.Equal(0.3f * 2.5f, z.GetComponent<UnityEngine.AI.NavMeshAgent>().speed, 3);
        z.GetComponent<AI>().PlayDead = true;
        Part<HITligaments>(z, "RightArm").ApplyDamage(10);
        // A hit while the zombie is playing dead wakes it and does no damage.
        Assert.False(z.GetComponent<AI>().PlayDead);
        Assert.Equal(full * 0.5625f, z.hitPoints);
        int kills = HUDControl.zombieCount, results = GamePrefs.EnemiesKilledLastMission, heads = GamePrefs.headshotsLastMission;
        for (int i = 0; i < 2; i++) Part<headShot>(z, "Head").ApplyDamage(10, Vector3.zero, Vector3.zero, null, true);
        Assert.Equal(0f, z.hitPoints);
        Assert.Equal(Vector3.zero, z.transform.Find("Head").localScale);
        // Two head shots empty the hit points and shrink the head to zero, yet each counter rises
        // by exactly one, so the second shot is not counted again.
        Assert.Equal((kills + 1, results + 1, heads + 1), (HUDControl.zombieCount, GamePrefs.EnemiesKilledLastMission, GamePrefs.headshotsLastMission));
    }

    /// <summary>
    /// This finds a named direct child of the zombie and returns the given component from it.
    /// </summary>
    static T Part<T>(CharacterDamage z, string name) => z.transform.Find(name).GetComponent<T>();

    [Fact]
    public void ItemsWorkFromTheirSlots()
    {
        SavedGame(10);
        Play("Level2");
        // Equipped and held shows; held but not equipped (grenades) or not held does not.
        Assert.Equal(new[] { true, false, true, true, false, false, false },
            new[] { "1Health", "2Armor", "3Adrenaline", "4Drone", "5Grenades", "6Mines", "7SpecialAmmo" }.Select(n => Find(n).activeSelf));
        // The drone alone takes the first wave (fire released); spent and saved at launch, it leaves with its ammunition.
        Run("click \"HUD Control\" HUDControl.Fire false", "click 4Drone");
        // The drone count at index 4 drops from 2 to 1 and is saved to PlayerPrefs as soon as the
        // drone launches.
        Assert.Equal("0,2,0,1,1,3,0,0", PlayerPrefs.GetString("InventoryList"));
        Assert.True(Vector3.Distance(Find("DronTarget").transform.position, GameObject.Find("Drone(Clone)").transform.position) < 0.5f);
        Assert.True(WaitFor(() => !Find("4Drone").activeSelf, 60));
        Assert.Equal(0, dronControl.bullets);
        // While the drone is out its button is hidden. The button comes back usable within three
        // seconds of the drone leaving with no bullets.
        Assert.True(WaitFor(() => Find("4Drone").activeSelf && Get<Button>("4Drone").interactable, 3));
        Run("click \"HUD Control\" HUDControl.Fire true");
        var player = Get<FPSPlayer>("FPS Player");
        player.ApplyDamage(30);
        Run("click 1Health", "click 1Health");
        Assert.Contains("1Health has no interactable button", Log);
        // The second click is refused, so only one medkit is spent: the count goes from 2 to 1 and
        // the player is back to full health.
        Assert.Equal((player.maximumHitPoints, 1, "1"), (player.hitPoints, GamePrefs.InventoryList[1], TextOf("1Health/Count")));
        Wait(2.5f);
        player.ApplyDamage(30);
        // Damage taken 2.5 seconds after using the medkit is healed straight away.
        Assert.Equal(player.maximumHitPoints, player.hitPoints);
        Assert.True(WaitFor(() => Find("1Health/Bar").activeSelf, 3));
        // Once the effect ends, a bar with a maximum of 10 appears, and the button becomes usable
        // again within 14 seconds.
        Assert.Equal(10f, Get<Slider>("1Health/Bar").maxValue);
        Assert.True(WaitFor(() => Get<Button>("1Health").interactable, 14));

        var look = Get<SmoothMouseLook>("FPS Camera");
        float sensitivity = look.sensitivity;
        Run("click 3Adrenaline");
        Wait(1);
        // Adrenaline slows time to a quarter and multiplies the mouse sensitivity by 20, and it
        // uses the only dose held.
        Assert.Equal((0.25f, sensitivity * 20, 0), (Time.timeScale, look.sensitivity, GamePrefs.InventoryList[3]));
        Wait(17);
        Assert.Equal(0.25f, Time.timeScale);
        Wait(4);
        // The slow-down is still on 18 seconds later and gone by 22, and the sensitivity is back
        // to its earlier value.
        Assert.Equal((1f, sensitivity), (Time.timeScale, look.sensitivity));
    }

    [Fact]
    public void TheLauncherOpensTheTestRangeOnItsOwn()
    {
        EngineHost.LoadFirstScene("TESTRANGE");
        EngineHost.Frame();
        Assert.Equal(GamePrefs.GameState.TestWeapon, GamePrefs._gameState);
        // After one frame the state is already TestWeapon, while the range stays hidden until the
        // prefs object has set up the run.
        Assert.False(EngineHost.FindAny("Range").activeSelf);
        Assert.NotNull(GameObject.Find("_GamePrefs"));
        Wait(1);
        // The test bed sets mission 1, weapons 11 and 4, and the testBed flag.
        Assert.Equal((1, 11, 4, true), (GamePrefs.currentMission, GamePrefs.currentWeapon1, GamePrefs.currentWeapon2, GamePrefs.testBed));
        Assert.True(WaitFor(() => Find("Range").activeSelf, 6));
        Assert.Equal(("TESTRANGE", true), (Scene, (bool)GameObject.Find("FPS Player")));
        Run("wait 6", "click 4Drone", "click Primary", "click \"HUD Control\" HUDControl.Fire true");
        // The drone button is not shown in the range, so the click only logs.
        Assert.Contains("4Drone is not active", Log);
        Assert.True(Waves.waves[0].NpcSpawners.All(s => s.unlimitedSpawning));
        Assert.True(WaitFor(() => Scene == "_MasterLevel", 80));
        // The range spawns without limit until it ends the run, which happens within 80 seconds
        // and after more than 50 kills.
        Assert.True(HUDControl.zombieCount > 50);
    }

    [Theory]
    [InlineData(0, 1, false, false)]
    [InlineData(2, 1, true, false)]
    [InlineData(3, 2, false, false)]
    [InlineData(6, 2, true, false)]
    [InlineData(7, 3, false, false)]
    [InlineData(19, 6, false, false)]
    [InlineData(20, 6, false, true)]
    public void NpcKindsStepAt3_7_11AndTheBossShowsBeforeEachStep(int mission, int kinds, bool boss, bool fog)
    {
        // The cases show that missions 0 to 2 have one kind, 3 to 6 two, 7 up to at least 19
        // three, and 19 and 20 six. The boss shows at missions 2 and 6, just before a step up.
        Level(mission);
        // showspecialboss is private, so it is read through reflection.
        bool shows = (bool)typeof(WaveManager).GetField("showspecialboss", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Waves);
        Assert.Equal((kinds, kinds - 1, boss), (WaveManager.newNPCtotal, currentMissionValues.lastboss, shows));
        // At mission 20 fog is on and SkyDOM is gone; at every other mission shown it is the other
        // way round.
        Assert.Equal((fog, !fog), (RenderSettings.fog, (bool)GameObject.Find("SkyDOM")));
    }

    // The settings' X2 and zombie multiplier give the spawned zombies their hit points by kind ((100 + 50 x kind + 400)
    // x 2 x 1.1^mission); the boss keeps its own.
    [Fact]
    public void ZombieHitPointsFollowTheSettingsAndTheBossKeepsItsOwn()
    {
        StartMenu();
        Run("click OpenSettings", "click ZombieX2", "type ZombieMultiplier 1.1", "click CloseSettings");
        GamePrefs.currentMission = 3;
        Get<ScreenManager>("_GamePrefs").StartLoading("CityHuge");
        // The check waits until at least four zombies are alive.
        Assert.True(WaitFor(() => CharacterDamage.Living().Count(z => z.name.StartsWith("Zombie")) >= 4, 30));
        foreach (var z in CharacterDamage.Living().Where(z => z.name.StartsWith("Zombie")))
            Assert.Equal((500 + 50 * (z.name[6] - '0')) * 2 * Mathf.Pow(1.1f, 3), z.hitPoints, 2);
        var boss = Find("SpecialBoss");
        boss.SetActive(true);
        // The boss's 1500 is not scaled by either setting.
        Assert.Equal(1500f, boss.GetComponent<CharacterDamage>().hitPoints);
    }

    // The level spawner takes the last pair, its first number as the count and its second as the load.
    [Fact]
    public void PlayerPointPairsSetTheSpawnersAndTheLastPairTheLevelSpawner()
    {
        Level(0);
        // The row is changed after the level loads, and it still decides the spawners, so the wave
        // manager reads it later.
        GameSettings.data[0]["PlayerPoint1"] = "1 2 3 4 5 6 7 8";
        Wait(1.5f);
        // The pairs are (1,2), (3,4), (5,6) and (7,8). The spawners take the first two pairs and
        // the last one, and the total is 1 + 3 + 7 = 11.
        Assert.Equal(new[] { 1, 3, 7 }, Spawned(0, s => s.NpcsToSpawn));
        Assert.Equal(new[] { 2, 4, 8 }, Spawned(0, s => s.maxActiveNpcs));
        Assert.Equal(11, Waves.NpcsToSpawn);
    }

    // A mission row's return loop (GoBackLoop 1) is kept for its waves.
    [Fact]
    public void AMissionRowsReturnLoopIsKept()
    {
        StartMenu();
        // The value is set before loading, so the wave manager sees it once it starts.
        GameSettings.data[0]["GoBackLoop"] = 1;
        Get<ScreenManager>("_GamePrefs").StartLoading("CityHuge");
        Assert.True(WaitFor(() => Waves && Waves.GoBackLoop == 1, 5));
    }

    [Theory]
    [InlineData(GamePrefs.GameState.SniperMission, 7, new[] { 2, 2, 3 })]
    [InlineData(GamePrefs.GameState.SniperMission, 0, new[] { 1, 1, 1 })]
    [InlineData(GamePrefs.GameState.world4, 7, new[] { 2, 2, 3 })]
    [InlineData(GamePrefs.GameState.world4, 1, new[] { 5, 5, 5 })]
    public void SniperAndWorld4SplitTheKillsOverTheSpawners(GamePrefs.GameState state, int killed, int[] spawn)
    {
        Level(0, state);
        Waves.GetComponent<droneMissionControl>().killedZombies = killed;
        Wait(1.5f);
        // Seven kills are spread as 2, 2 and 3. With no kills, sniper gives one per spawner, while
        // world4 with one kill gives five per spawner.
        Assert.Equal(spawn, Spawned(0, s => s.NpcsToSpawn));
    }

    [Theory]
    [InlineData(0, 2, 10, 4, false)]
    [InlineData(15, 5, 13, 6, false)]
    [InlineData(30, 8, 16, 11, false)]
    [InlineData(470, 100, 100, 11, false)]
    [InlineData(470, 100, 100, 1, true)]
    public void HelmetsComeByChanceAndTierAndFallAfterTheirHits(int mission, int minPct, int maxPct, int hits, bool backup)
    {
        Level(mission);
        // Two hundred copies of the first zombie are spawned so that the share of helmets can be
        // checked against a range.
        var zombies = Enumerable.Range(0, 200).Select(i => UnityEngine.Object.Instantiate(GameSettings.instanceGS.AllZombies[0])).ToArray();
        Wait(0.1f);
        var hats = zombies.Select(z => z.GetComponentInChildren<helmet>()).Where(h => h).ToArray();
        // Integer division truncates the share. For example, 9 helmets out of 200 counts as 4
        // percent.
        Assert.InRange(hats.Length * 100 / zombies.Length, minPct, maxPct);
        GamePrefs.backupWeapon = backup;
        var hat = hats[0];
        int n = 0;
        // A helmet counts as fallen once it loses its parent. The loop stops at 20 hits so that a
        // helmet that never falls cannot hang the test.
        while (hat.transform.parent && n < 20) { hat.ApplyDamage(30); n++; }
        // At 30 damage a hit, helmets take 4, 6 or 11 hits as the mission rises. With the backup
        // weapon, a single hit knocks one off.
        Assert.Equal(hits, n);
    }

    [Fact]
    public void AMedkitIsSpentEvenWhenTheMissionIsLeftDuringIt()
    {
        SavedGame(10);
        Play("Level2");
        Run("click 1Health", "wait 1", "click Pause", "click Quit", "wait 3");
        Assert.Equal("_MasterLevel", Scene);
        // Quitting during the medkit's effect still leaves one of the two medkits spent.
        Assert.Equal(1, GamePrefs.InventoryList[1]);
    }
}
