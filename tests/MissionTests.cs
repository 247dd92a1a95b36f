using System.Linq;
using UnityEngine;
using Xunit;

// The mission HUD, the mission's end and the results screen, from the menu through the scenes the host builds.
public class MissionTests : GameTest
{
    static FPSPlayer Player => Get<FPSPlayer>("FPS Player");

    // From the menu into a mission, past the intro.
    void Play(int mission, int progress, GamePrefs.GameState state = GamePrefs.GameState.StandardMission)
    {
        StartMenu();
        GamePrefs._gameState = state;
        GamePrefs.LoadSavedStars();
        GamePrefs.currentMission = mission;
        GamePrefs.missionProgress = progress;
        Run("click Play", "wait 8");
    }

    [Fact]
    public void MissionHudRunsTheIntroCalloutsGrenadeAndPause()
    {
        StartMenu();
        Run("click Level0", "click Play", "wait 2");
        var hud = Get<HUDControl>("HUD Control");
        Assert.Equal(0.021f, hud.playerCamera.farClipPlane);
        Assert.False(hud.HUDOBJ.activeSelf);
        Assert.Same(Find("IntroCam"), hud.IntroCam);
        // First mission: one grenade and item 1, equipped.
        Assert.Equal(new[] { 1, 1, 1, 5 }, new[] { GamePrefs.InventoryList[1], GamePrefs.InventoryList[5], GamePrefs.inventorySlot1, GamePrefs.inventorySlot2 });
        Assert.True(WaitFor(() => hud.HUDOBJ.activeSelf, 5));
        EngineHost.Frame();
        Assert.InRange(int.Parse(TextOf("Energy")), 1, 109);
        Wait(1);
        Assert.Equal("110", TextOf("Energy"));
        Assert.Equal(110, hud.HealthSlider.maxValue);
        Assert.Equal(200, hud.playerCamera.farClipPlane);
        Assert.True(hud.IntroCam == null);

        // A second grenade: one is spent, the button waits out its cooldown (a tap meanwhile does nothing).
        GamePrefs.InventoryList[5] = 2;
        Run("click 5Grenades", "click 5Grenades");
        Assert.Contains("5Grenades has no interactable button", Log);
        Assert.Equal("1", TextOf("5Grenades/Count"));

        Run("click Primary", "click \"HUD Control\" HUDControl.Fire true");
        bool kill = false, head = false;
        for (int i = 0; i < 300; i++)
        {
            EngineHost.Frame();
            kill |= All("KillPopup(Clone)").Length > 0;
            head |= All("HeadshotPopup(Clone)").Length > 0;
        }
        Assert.True(kill && head && HUDControl.headShootCount > 0);
        Run("click \"HUD Control\" HUDControl.Fire false", "wait 3");
        Assert.Equal(0, All("KillPopup(Clone)").Length + HUDControl.multiKill);

        Wait(10);
        Run("click 5Grenades");
        Assert.Equal(0, GamePrefs.InventoryList[5]);
        Assert.Null(EngineHost.FindAny("5Grenades"));

        // Escape opens the pause menu; the app pausing while it is open does not open a second.
        Run("key Escape", "wait 0.1");
        EngineHost.PauseApp(true);
        Wait(0.1f);
        Assert.Single(All("PauseMenu"));
    }

    [Fact]
    public void ThePauseMenuStopsTimeUntilItIsResumedOrClosed()
    {
        Play(0, 0);
        foreach (var close in new[] { "click Resume", "key Escape" })
        {
            Run("key Escape", "wait 0.1");
            float health = Player.hitPoints, time = Time.time;
            Wait(20);
            Assert.Equal((0f, health, time), (Time.timeScale, Player.hitPoints, Time.time));
            Run(close, "wait 0.1");
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(All("PauseMenu"));
        }
    }

    // With the joystick controls the player walks: the next wave waits until he has walked to the next waypoint.
    [Fact]
    public void AJoystickMissionsSecondWaveComesWhenThePlayerWalksToTheNextWaypoint()
    {
        StartMenu();
        Run("click OpenSettings", "click ControlsJoystick", "click CloseSettings", "click Level0", "click Play", "wait 8",
            "click Primary", "click \"HUD Control\" HUDControl.Fire true");
        Assert.True(WaitFor(() => PointWalker.startMoving, 60));
        Wait(5);
        Assert.Equal(0, WaveManager.currentway);
        Run("axis MoveVertical 1");
        Assert.True(WaitFor(() => PointWalker.finished, 10));
        Run("axis MoveVertical 0");
        Assert.True(WaitFor(() => WaveManager.currentway == 1, 2));
        Assert.InRange(Player.transform.position.z, 28.5f, 30f);
    }

    [Fact]
    public void WinningAMissionSavesStarsAndShowsTheResults()
    {
        androidCall.imaRewardVideo = true;
        Play(0, 0);
        Player.goodeMode(true);
        Run("click Primary", "click \"HUD Control\" HUDControl.Fire true");
        Assert.True(WaitFor(() => Scene == "_MasterLevel", 120));
        Assert.True(GamePrefs.star1[0] && GamePrefs.star3[0]);
        Assert.Equal(1, GamePrefs.missionProgress);
        Wait(4);
        Assert.Equal(GamePrefs.EnemiesKilledLastMission.ToString(), TextOf("Statistics/Kills"));
        Assert.Equal(GamePrefs.MultiKillsLastMission.ToString(), TextOf("Statistics/MultiKills"));
        Assert.Equal(GamePrefs.money.ToString(), TextOf("MoneyEarned"));
        Assert.Equal(2, GamePrefs.gold);
        Assert.True(GamePrefs.EnemiesKilledLastMission > 10 && GamePrefs.MultiKillsLastMission > 0 && GamePrefs.money > 0);
        // The video offered after the mission pays half the mission's cash once it is watched.
        int money = GamePrefs.money;
        Run("click RewardVideo");
        Assert.Equal(money + money / 2, GamePrefs.money);
        Assert.Equal("+ " + money / 2, TextOf("VideoRewardPlus/Text"));
        Assert.True(Find("VideoRewardPlus").activeSelf);
        Assert.Equal("1", TextOf("HUDMenu/Level"));
        Run("click Continue");
        Assert.Contains("LevelEnd!!_endWith***_A_000_win", Log);
        // The stats bar shows the level the results gave.
        Assert.Equal(GamePrefs.PlayerLevel.ToString(), TextOf("HUDMenu/Level"));
        Assert.True(GamePrefs.PlayerLevel > 1);
    }

    [Theory]
    [InlineData("die")]
    [InlineData("quit")]
    [InlineData("range")]
    public void EndingWithoutAWinReturnsWithoutStars(string how)
    {
        if (how == "range")
        {
            StartMenu();
            Run("click OpenWeaponTest", "click PlayTest", "wait 8");
            Player.goodeMode(true);
            Wait(72); // the 59-second timer, then the end sequence
        }
        else
        {
            Play(0, 0);
            if (how == "die") Run("click \"FPS Player\" FPSPlayer.ApplyDamage 1000", "click Primary", "click \"HUD Control\" HUDControl.Fire true", "wait 10");
            else Run("key Escape", "wait 0.1", "click Quit");
        }
        Assert.Equal("_MasterLevel", Scene);
        Assert.Equal(how != "range", GamePrefs.lastMissionFailed);
        Assert.Equal(0, GamePrefs.getStarsCount());
        Assert.Equal(0, GamePrefs.missionProgress);
        Assert.Equal(0, currentMissionValues.bulletsFiredLastMission); // a dead player's weapon stays silent
        Wait(3);
        Assert.Equal(how == "range" ? "Mission 0  score" : "Mission failed", TextOf("Statistics/Title"));
        if (how != "quit") return;
        // Playing the same mission again counts a replay.
        Run("click Continue", "click Play", "wait 3");
        Assert.Equal(1, PlayerPrefs.GetInt("playagain"));
    }

    // missions.csv: Health 70, Headshots 4 on every mission, Precission 70 on missions 2, 5, 8... Health is out of
    // 200; of 200 shots, 139 hits (69.5 %) round to 70. Sniper: accuracy gives the 2nd star, headshots the 3rd.
    [Theory]
    [InlineData(0, 0, 60, GamePrefs.GameState.StandardMission, 140, 5, 0, true, true, 1)]
    [InlineData(0, 0, 60, GamePrefs.GameState.StandardMission, 139, 4, 0, false, false, 1)]
    [InlineData(2, 2, 60, GamePrefs.GameState.StandardMission, 200, 9, 139, true, true, 3)]
    [InlineData(2, 4, 60, GamePrefs.GameState.StandardMission, 200, 9, 138, true, false, 4)]
    [InlineData(3, 3, 3, GamePrefs.GameState.SniperMission, 0, 5, 139, true, true, 3)]
    [InlineData(3, 3, 60, GamePrefs.GameState.SniperMission, 200, 4, 138, false, false, 4)]
    public void WonMissionStarsAndProgress(int mission, int progress, int max, GamePrefs.GameState state, int health,
        int headshots, int hits, bool star2, bool star3, int newProgress)
    {
        Play(mission, progress, state);
        Player.goodeMode(true);
        GamePrefs.MissionsMax = max;
        Player.maximumHitPoints = 200;
        Player.hitPoints = health;
        HUDControl.headShootCount = headshots;
        currentMissionValues.bulletsHitLastMission = hits;
        currentMissionValues.bulletsFiredLastMission = 200;
        HUDControl.missionComplete = HUDControl.UPDT = true;
        Wait(12);
        Assert.Equal("_MasterLevel", Scene);
        Assert.Equal(new[] { true, star2, star3 }, new[] { GamePrefs.star1[mission], GamePrefs.star2[mission], GamePrefs.star3[mission] });
        Assert.Equal(newProgress, GamePrefs.missionProgress);
    }

    // Statistics' worked examples: 1.5 money multiplier, 10 kills, 4 headshots, 1 multi-kill and a new third star
    // give 15 + 18 + 7 + 300 x 0.5 = 190 cash and 10 + 12 + 5 + 150 = 177 XP, plus the new star's share of PlayerExp
    // (third star: half of 389; first star at mission 0: a fifth of 200); cash is saved times moneyMultiplyer.
    [Theory]
    [InlineData(10, 0.005f, 3, 10, 4, 1, false, "15 18 7 150 190 371", 0)]
    [InlineData(0, 0.01f, 1, 3, 1, 0, false, "3 3 0 40 46 86", 2)]
    [InlineData(0, 0.01f, 1, 3, 1, 0, true, "3 3 0 0 6 6", 0)]
    public void ResultsScreenArithmetic(int mission, float index, int newStar, int kills, int headshots, int multi,
        bool failed, string shown, int gold)
    {
        StartMenu();
        GameSettings.indexmultiplier = index;
        GamePrefs.currentMission = mission;
        GamePrefs.SetStars(mission, true, true, true);
        GamePrefs.starTemp1 = newStar != 1;
        GamePrefs.starTemp2 = newStar != 2;
        GamePrefs.starTemp3 = newStar != 3;
        GamePrefs.lastMissionFailed = failed;
        GamePrefs.EnemiesKilledLastMission = kills;
        GamePrefs.headshotsLastMission = headshots;
        GamePrefs.MultiKillsLastMission = multi;
        GamePrefs.moneyMultiplyer = 2;
        GamePrefs.experience = 2500 - int.Parse(shown.Split(' ')[5]);
        GamePrefs.firedBullets = 345;
        Run("click Ads androidCall.rewardVideoState 1", "click ScreenPanels MenuControl.SetupGo", "wait 4");
        var names = new[] { "MoneyKills", "MoneyHeadshots", "MoneyMulti", "MoneyStars", "MoneyEarned", "ExperienceAdd" };
        Assert.Equal(shown, string.Join(" ", names.Select(n => TextOf("Statistics/" + n))));
        int cash = int.Parse(shown.Split(' ')[4]);
        Assert.Equal("Watch video to get " + cash / 2 + " cash!", TextOf("RewardVideo/Text"));
        Assert.Equal(new[] { 2 * cash, gold, 2500, 6 }, new[] { GamePrefs.money, GamePrefs.gold, GamePrefs.experience, GamePrefs.PlayerLevel });
        Run("click Continue");
        Assert.Contains("_" + (failed ? "lose" : "win") + "!!", Log);
        Assert.Contains("!!gold***_A_0" + mission.ToString("00") + "_" + gold + "!!firedBullets100***_A_0" + mission.ToString("00") + "_300!!", Log);
    }
}
