/*
 * Covers the main menu: start-up through the intro, the level buttons and their stars, world and
 * control selection, typed settings, the progression formulas in GameSettings, and quality
 * dropping on slow frames. PlayerPrefs are seeded before StartMenu so the menu reads them on load.
 * Restart reloads on the same prefs file to show what persisted. Results are read from HUD texts,
 * button sprites and colours, GamePrefs and GameSettings statics, and the log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    // Saved stars of one world before the start: the first n missions hold the star.
    static void Stars(string key, int n) => PlayerPrefsX.SetBoolArray(key, Enumerable.Range(0, 60).Select(i => i < n).ToArray());

    /// <summary>
    /// Returns the colour of one star image inside a level button: yellow marks a held star and
    /// gray an empty one.
    /// </summary>
    static Color StarColor(string button, int star) => Get<Image>(button + "/Panel/Star" + star).color;

    [Fact]
    public void StartLoadsTheMenuButtonsTablesAndCountsStatsUp()
    {
        EngineHost.LoadFirstScene("Intro");
        // Cancelling the intro still leaves the Intro scene active twelve seconds later. The prefs
        // set next are read when Restart starts the menu again.
        Run("wait 1", "click Intro introControl._cancelIntro", "wait 12");
        Assert.Equal("Intro", Scene);
        PlayerPrefs.SetInt("experience", 2500);
        PlayerPrefs.SetString("initialvalues", "InitialHitPoints,InitialWeaponDamage\n300,10\n");
        Restart();
        // After the restart there is only one _GamePrefs object.
        Assert.Single(All("_GamePrefs"));
        Assert.Equal(60, EngineHost.AllObjects.Count(g => g.GetComponent<levelButton>() && g.activeSelf));
        Assert.Equal(10, Get<levelButton>("Level10").ButtonInt);
        Assert.Equal(1, Get<levelButton>("Level11").ButtonInt);
        Assert.NotNull(GameSettings.data);
        Assert.NotNull(GameSettings.missionValues);
        Assert.Equal(700f, GameSettings.ZombieHitpoints(0, 0));
        // Experience 2500 shows as level 6.
        Assert.Equal("6", TextOf("HUDMenu/Level"));
        Assert.Equal("2500", TextOf("HUDMenu/Experience"));
        GamePrefs.gold = 40;
        // The gold label counts up to the new value rather than jumping, so it is read after five
        // seconds.
        Wait(5);
        Assert.Equal("40", TextOf("HUDMenu/Gold"));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(99, 1)]
    [InlineData(100, 2)]
    public void PlayerLevelGrowsWithTheRootOfExperience(int experience, int level)
    {
        // The rows fit level = floor(sqrt(experience) / 10) + 1. For example, 99 gives 0.99 and so
        // level 1, 100 gives 1 and so level 2, and 2500 in the start test gives 6.
        PlayerPrefs.SetInt("experience", experience);
        StartMenu();
        Assert.Equal(level.ToString(), TextOf("HUDMenu/Level"));
    }

    [Fact]
    public void EveryFourthMissionIsABossWhileBossZombiesLast()
    {
        StartMenu();
        // Only the boss frames are active, on missions 3, 7, 11 and 15 among the 60 buttons. Each
        // of these carries one more boss than the one before.
        var bosses = Enumerable.Range(0, 60).Where(i => Find("Level" + i + "/Frame").activeSelf).ToArray();
        Assert.Equal(new[] { 3, 7, 11, 15 }, bosses);
        Assert.Equal(new[] { 1, 2, 3, 4 }, bosses.Select(i => Get<levelButton>("Level" + i).npctotalboss));
    }

    [Fact]
    public void WorldReloadsItsProgressAndJoystickShowsInAStandardMission()
    {
        // The HUD star count adds up one world's arrays: 1 for the standard world, and 3 + 1 = 4
        // for the sniper world.
        Stars("star1standard", 1);
        Stars("star1sniper", 3);
        Stars("star2sniper", 1);
        PlayerPrefs.SetInt("currentWeapon2", 2);
        StartMenu();
        Assert.Equal("1", TextOf("HUDMenu/Stars"));
        Run("click SniperWorld");
        Assert.Equal(GamePrefs.GameState.SniperMission, GamePrefs._gameState);
        // Three sniper stars put both the current and the selected mission at 3.
        Assert.Equal(3, GamePrefs.currentMission);
        Assert.Equal(3, GamePrefs._selectedMission);
        Assert.Equal("4", TextOf("HUDMenu/Stars"));
        Assert.True(Find("Level3/Selected").activeSelf);
        Assert.Equal(Color.yellow, StarColor("Level0", 2));
        // Choosing the joystick in settings and then playing a standard mission shows the joystick
        // controls in place of the HUD's own.
        Run("click OpenSettings", "click ControlsJoystick", "click CloseSettings", "click StandardWorld", "click Play", "wait 8");
        Assert.Equal(GameSettings.GameControlls.joystickMobile, GameSettings._GameControlls);
        Assert.True(Find("JoystickControls").activeSelf);
        Assert.False(Find("HUD Control/Controls").activeSelf);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void WorldTwoKeepsTheWorldAndUnknownControlsAreSimple()
    {
        StartMenu();
        // Map type 1 and then 2 leaves the sniper state. Control setups 2 and 3 both give the
        // joystick, and 7 falls back to simple.
        Run("click Canvas levelHolder.SelectMapType 1", "click Canvas levelHolder.SelectMapType 2");
        Assert.Equal(GamePrefs.GameState.SniperMission, GamePrefs._gameState);
        Run("click Canvas levelHolder._ControlsSetup 2", "click Canvas levelHolder._ControlsSetup 3");
        Assert.Equal(GameSettings.GameControlls.joystickMobile, GameSettings._GameControlls);
        Run("click Canvas levelHolder._ControlsSetup 7");
        Assert.Equal(GameSettings.GameControlls.simple, GameSettings._GameControlls);
    }

    [Fact]
    public void MissionButtonsShowProgressAndPlayLoadsTheLevelThroughTheLoadingScreen()
    {
        Stars("star1standard", 2);
        Stars("star2standard", 1);
        StartMenu();
        // Two first stars make missions 0 and 1 done and mission 2 current. One second star lights
        // only mission 0's second star. Mission 3 is locked, and its click fails with a log line.
        Assert.Equal("missionDone", Get<Image>("Level0").sprite.name);
        Assert.Equal(Color.yellow, StarColor("Level0", 2));
        Assert.Equal(Color.gray, StarColor("Level0", 3));
        Assert.Equal(Color.gray, StarColor("Level1", 2));
        Assert.Equal("missionCurrent", Get<Image>("Level2").sprite.name);
        Assert.Equal("missionLocked", Get<Image>("Level3").sprite.name);
        Run("click Level3", "click Level1");
        Assert.Contains("Level3 has no interactable button", Log);
        Assert.Equal(1, GamePrefs.currentMission);
        Assert.Equal(1, PlayerPrefs.GetInt("_selectedMission"));
        // Exactly one Selected marker is visible, the one under Level1.
        Assert.Equal(new[] { "Level1" }, EngineHost.AllObjects.Where(g => g.name == "Selected" && g.activeInHierarchy).Select(g => g.transform.parent.name));
        // 0.05 s into Play the loading screen shows the standard background and one of its tips.
        // By then the quality level is 1 and the analytics line with the player's totals is
        // logged.
        Run("click Play", "wait 0.05");
        Assert.Equal("loading_standard", Get<Image>("LoadingScreen/Background").sprite.name);
        Assert.Contains(TextOf("LoadingScreen/Tip"), Get<LoadingSceneManager>("LoadingScreen").toolTips);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Contains("flurryMap(PlyStat!!total_gold***_000!!total_money1000***_0!!total_stars***_003", Log);
        Wait(8);
        Assert.Equal(2, GamePrefs.currentWeapon2);
        Assert.True(GamePrefs.OwnedWeapons[2]);
        // Eight seconds later the mission is running with weapon 2 equipped as the secondary.
        Assert.Equal("Revolver", TextOf("HUD Control/Controls/Secondary/Text"));
    }

    [Fact]
    public void SettingsShowAndTakeTypedNumbersOnly()
    {
        StartMenu();
        Run("click OpenSettings");
        Assert.Equal("Zombie multiplier: 1.05", Get<InputField>("ZombieMultiplier").text);
        // Text that parses is taken. Text that does not is logged as a FormatException and leaves
        // the old 0.3 in place.
        Run("type ZombieMultiplier 1.1", "type ExpMultiplier abc", "click ZombieX2", "wait 1");
        GamePrefs.currentMission = 2;
        Assert.Equal(1.1f, GameSettings.zombieMultiplier);
        Assert.Equal(0.3f, GameSettings.playerExpMultiplier);
        Assert.Contains("FormatException", Log);
        Assert.True(GameSettings.multiple2);
        // The expected 1210 comes from the typed multiplier, the doubling toggle and mission 2
        // together.
        Assert.Equal(1210f, GameSettings.ZombieHitpoints(0, 0), 2);
    }

    [Theory]
    [InlineData(4, 1, 2, 607.753f, 320, 1.16f, 61.8135f, 22)]
    [InlineData(4, 1, 9, 607.753f, 320, 1.16f, 68.6034f, 0)]
    [InlineData(0, 40, 0, 500, 200, 1, 0, 0)]
    public void ProgressionFormulasAndTheirFallBacks(int mission, int weapon, int upgrades, float hitpoints, float exp, float money, float damage, int magazine)
    {
        // Mission 999 falls back to 500 hit points, and weapon 40 gives zero damage and zero
        // magazine. Nine upgrades raise the damage but bring the magazine step to 0.
        StartMenu();
        GamePrefs.currentMission = mission;
        // Both upgrade arrays take the same count for weapon 1.
        GamePrefs.WeaponUpgrades1[1] = GamePrefs.WeaponUpgrades3[1] = upgrades;
        var gs = Get<GameSettings>("_GamePrefs");
        Assert.Equal(hitpoints, GameSettings.ZombieHitpoints(0, 0), 1);
        Assert.Equal(500f, GameSettings.ZombieHitpoints(0, 999));
        Assert.Equal(exp, GameSettings.PlayerExp(), 2);
        Assert.Equal(money, GameSettings.MoneyMultyplier(), 4);
        Assert.Equal(damage, gs.c1Stepcalc(weapon, 0), 2);
        Assert.Equal(magazine, gs.c3Stepcalc(weapon, 0));
    }

    [Fact]
    public void SlowFramesDropQualityWhichPicksTheCityMaterials()
    {
        // The stored key is graphicsQq. The level read back is 3, which picks the _q3 city
        // materials.
        PlayerPrefs.SetInt("graphicsQq", 3);
        StartMenu();
        Assert.Equal(3, GameSettings.graphicsQ);
        SceneManager.LoadScene("_MasterLevel");
        Wait(1);
        Assert.Equal("buildings_q3", Get<MeshRenderer>("MenuCity/Buildings").sharedMaterial.name);
        var street = Get<MeshRenderer>("MenuCity/Street").sharedMaterials;
        Assert.Equal("streetRoad_q3 streetSide_q3", street[0].name + " " + street[2].name);
        // At 20 frames a second the quality holds at 3 after 2.6 s and drops to 0 within another
        // second. The drop is saved, so the next load of the scene uses the _q0 materials.
        EngineHost.FrameStep = 1 / 20f;
        Wait(2.6f);
        Assert.Equal(3, GameSettings.graphicsQ);
        Wait(1);
        Assert.Equal(0, GameSettings.graphicsQ);
        Assert.Equal(0, PlayerPrefs.GetInt("graphicsQq"));
        SceneManager.LoadScene("_MasterLevel");
        Wait(1);
        Assert.Equal("buildings_q0", Get<MeshRenderer>("MenuCity/Buildings").sharedMaterial.name);
    }
}
