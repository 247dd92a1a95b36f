/*
 * Checks the small visual and timing helpers used by the menu and the missions. These cover menu
 * scroll and spin, image downloads, pain fades, colour lerps, bar fills, typed-out text, timers
 * that destroy or disable, screen markers for the boss, and random points on a sphere cap. Tests
 * either stay in the menu or enter the first mission through StartMission, then advance engine
 * time with Wait or single frames and sample component state between steps. Several timings are
 * compared under game time and real time by setting Time.timeScale to zero.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Host;
using Xunit;

public class HudHelperTests : GameTest
{
    /// <summary>
    /// Eight seconds covers the loading screen and the mission's start, so the player, zombies and
    /// HUD exist when this returns.
    /// </summary>
    void StartMission()
    {
        StartMenu();
        Run("click Level0", "click Play");
        Wait(8);
    }

    /// <summary>
    /// Compares colours channel by channel to three decimals, because lerped and scaled floats
    /// rarely match exactly.
    /// </summary>
    static void Near(Color want, Color got)
    {
        Assert.Equal(want.r, got.r, 3); Assert.Equal(want.g, got.g, 3); Assert.Equal(want.b, got.b, 3); Assert.Equal(want.a, got.a, 3);
    }

    [Fact]
    public void ColourAndImageEffectsRunInTheirScenes()
    {
        StartMenu();
        var back = Get<RawImage>("Background");
        Assert.Matches("^menuBack[123]$", back.texture.name);
        var cam = Find("WeaponCam").transform;
        Run("click OpenWeaponList");
        Wait(0.5f);
        // Sampling after half a second and again one second later measures the rates: the
        // background's uv scrolls 1 per second and the weapon camera turns 60 degrees per second.
        float x = back.uvRect.x, y = cam.eulerAngles.y;
        Wait(1);
        Assert.Equal(x + 1, back.uvRect.x, 1);
        Assert.Equal(y + 60, cam.eulerAngles.y, 0);

        string file = Png(48, 32);
        // The avatar loader is pointed at a local file URL, so the refresh reads the generated PNG
        // header and the texture takes its 48 by 32 size.
        Get<testavatar>("FBAvatar").urlstring = new Uri(file).AbsoluteUri;
        Run("click OpenFacebook", "click FBAvatarRefresh");
        Wait(0.5f);
        Assert.Equal((48, 32), (Get<RawImage>("FBAvatar").texture.width, Get<RawImage>("FBAvatar").texture.height));
        File.Delete(file);

        Run("click CloseFacebook", "click Level0", "click Play");
        Wait(8);
        // PainFade clones that already exist are excluded, so the one spawned by this hit can be
        // picked out.
        var before = All("PainFade(Clone)");
        Get<FPSPlayer>("FPS Player").ApplyDamage(5);
        var fade = All("PainFade(Clone)").Except(before).Single().GetComponent<GUITexture>();
        Near(new Color(1, 0, 0, 0.5f), ((Texture2D)fade.texture).GetPixel(0, 0));
        // The fade's alpha falls from 0.5 to between 0.15 and 0.3 within 0.4 s. By 0.8 s the
        // object is destroyed, which makes it compare false.
        Wait(0.4f);
        Assert.InRange(fade.color.a, 0.15f, 0.3f);
        Wait(0.4f);
        Assert.False(fade);
    }

    [Fact]
    public void ColorLerpKeepsTheOvershootWhenItMovesToTheNextColour()
    {
        StartMenu();
        var light = Find("GoldLight");
        // With the duration set to FrameStep / 0.4, each frame advances 0.4 of a leg. The expected
        // colour is 0.2 of the way from yellow * 0.8 toward white, which is the part carried past
        // the end of the previous leg.
        light.GetComponent<colorLerp>().duration = EngineHost.FrameStep / 0.4f;
        light.SetActive(true);
        for (int i = 0; i < 4; i++) EngineHost.Frame();
        Near(Color.Lerp(Color.yellow * 0.8f, Color.white, 0.2f), light.GetComponent<Image>().color);
    }

    [Fact]
    public void TimersRemoveOnRealOrGameTimeAndTheResultsContinueByThemselves()
    {
        StartMission();
        // The hit-effect prefab is cloned directly so its own timer can be watched. That timer
        // runs on game time.
        var spark = UnityEngine.Object.Instantiate(Get<CharacterDamage>("Zombie0(Clone)").ParticleHit);
        Get<FPSPlayer>("FPS Player").ApplyDamage(5);
        Wait(0.1f);
        Assert.NotEmpty(All("BloodSplat(Clone)"));
        // A shot sounds through the audio pool.
        Run("click Primary", "click Fire");
        var audio = Find("AudioPool").GetComponents<AudioSource>().Single(a => a.isPlaying);
        Assert.True(audio.clip.name == "shot1" && audio.volume == 1f && audio.spatialBlend == 0f && audio.pitch == 1f);
        Assert.Equal(Camera.main.transform.position, audio.transform.position);

        // With time frozen, the 1 s shot sound and the blood splats still end within 1.1 s of real
        // time. The spark waits on game time and goes only once the scale is back to 1.
        Time.timeScale = 0;
        Wait(1.1f);
        Assert.False(audio.isPlaying); // the 1 s shot, at once and at its pitch
        Assert.Empty(All("BloodSplat(Clone)"));
        Assert.True(spark);
        Time.timeScale = 1;
        Wait(0.6f);
        Assert.False(spark);

        // Quitting shows the statistics within ten seconds and hides them again within twelve
        // more.
        Run("click Pause", "click Quit");
        Wait(10);
        Assert.True(Find("Statistics").activeSelf);
        Wait(12);
        Assert.False(Find("Statistics").activeSelf);
    }

    [Fact]
    public void TimerDisableFlipsTheScaleOnEveryEnable()
    {
        StartMenu();
        var lh = Get<levelHolder>("Canvas");
        // With destruction turned off, the timer only disables the fade, so it can be enabled
        // again.
        lh.fadein.GetComponent<TimerDisable>().disableDestroy = false;
        lh._Fadein();
        var fade = Find("Canvas/FadeIn(Clone)");
        // The first enable flips the x scale to -1, and the next enable flips it back to 1.
        Assert.Equal(-1, fade.transform.localScale.x);
        Wait(0.6f);
        Assert.False(fade.activeSelf);
        fade.SetActive(true);
        Assert.Equal(1, fade.transform.localScale.x);
    }

    [Fact]
    public void BarsFollowTheirNumbers()
    {
        StartMenu();
        Run("click OpenArmory");
        Wait(1);
        // After one second the speed bar has not moved yet, and after two it equals the Speed
        // label.
        Assert.Equal(0, Get<Slider>("SpeedBar").value);
        Wait(1);
        Assert.Equal(float.Parse(TextOf("Speed")), Get<Slider>("SpeedBar").value);
        var grade = Get<Animator>("MilitaryBar");
        // The grade bar is an animator frozen at speed 0 on sliderAnim, with its normalized time
        // near a hundredth of the Military value.
        Assert.True(grade.GetCurrentAnimatorStateInfo(0).IsName("sliderAnim") && grade.speed == 0);
        Assert.InRange(grade.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.01f, 0.01f * float.Parse(TextOf("Military")) + 0.05f);

        Run("click CloseArmory", "click OpenArmory");
        Wait(0.2f);
        // Reopening restarts the magazine fill, which shows yellow while counting up and turns
        // white once it reaches 12.
        Assert.InRange(Get<Slider>("MagazineBar").value, 1, 11);
        Assert.Equal(Color.yellow, Get<Image>("MagazineBar/Fill").color);
        Wait(1.5f);
        Assert.Equal(12, Get<Slider>("MagazineBar").value);
        Assert.Equal(Color.white, Get<Image>("MagazineBar/Fill").color);
    }

    [Fact]
    public void TextTypeShowsCharactersAtItsRateAlsoWhilePaused()
    {
        StartMenu();
        var hint = Get<Text>("TutorialHint");
        int shown = hint.text.Length;
        // At time scale 0 the hint still gains about ten characters a second, so the typing runs
        // on real time.
        Time.timeScale = 0;
        Wait(1);
        Assert.InRange(hint.text.Length - shown, 9, 11);
        Wait(5);
        Assert.Equal("Open the armory and buy your second weapon", hint.text);
    }

    [Fact]
    public void ScreenMarkersShowTheirTargetOnScreenOrAtTheEdge()
    {
        StartMission();
        // A marker on the HUD before the turret is called picks the turret up once it is there.
        var early = SceneKit.UI("EarlyMarker", Find("HUD Control").transform, typeof(Image), typeof(hudpanel)).GetComponent<hudpanel>();
        Wait(1.5f);
        var boss = Find("SpecialBoss");
        boss.SetActive(true);
        Run("click Turret");
        Wait(1.5f);
        // While the boss is on screen, the target clone sits at the boss's screen point under HUD
        // Control. The edge clone is parked at (-100, -100) and the Marker is disabled.
        var target = Find("BossTarget(Clone)").transform;
        var edge = Find("BossOffScreen(Clone)").transform;
        var marker = Get<Image>("Marker");
        Assert.Equal("HUD Control", target.parent.name);
        Vector3 at = Camera.main.WorldToScreenPoint(boss.transform.position);
        Assert.Equal(at.x, target.position.x, 0);
        Assert.Equal(at.y, target.position.y, 0);
        Assert.Equal(new Vector3(-100, -100, 0), edge.position);
        Assert.False(marker.enabled);

        // Behind the camera the roles swap: the target is parked, the edge sprite sits at (20, 20)
        // and the Marker shows inside the screen.
        boss.transform.position = new Vector3(0, 0, -20);
        Find("mec_Mortimer(Clone)").transform.position = new Vector3(5, 0, -10);
        Wait(0.1f);
        Assert.Equal(new Vector3(-100, -100, 0), target.position);
        Assert.Equal(new Vector3(20, 20, 0), edge.position);
        Assert.True(marker.enabled);
        Assert.InRange(marker.transform.position.x, 0, Screen.width);
        Assert.InRange(marker.transform.position.y, 0, Screen.height);

        // Off to the right only: the edge sprite at the boss's height. Behind: the flipped projection, at the bottom.
        foreach (var (x, z) in new[] { (30, 10), (20, -10) })
        {
            boss.transform.position = new Vector3(x, 0, z);
            Wait(0.1f);
            at = Camera.main.WorldToScreenPoint(boss.transform.position);
            // In front but off to the right (z 10), x is 20 pixels inside the right edge, at the
            // boss's projected height. Behind (z -10), x is the negated projected x and y is 20.
            Assert.Equal(z > 0 ? Screen.width - 20 : -at.x, edge.position.x, 0.5);
            Assert.Equal(z > 0 ? at.y : 20, edge.position.y, 0.5);
        }
        // Disabled, the boss takes its sprites away; enabled again, it has them again.
        boss.SetActive(false);
        // Disabling the boss destroys both sprites. Enabling it again makes exactly one new edge
        // sprite, and the early marker then has a target.
        Assert.False(target || edge);
        boss.SetActive(true);
        Wait(1);
        Assert.Single(All("BossOffScreen(Clone)"));
        Assert.True(early.currentTarget);
    }

    [Fact]
    public void RandomPointsAndWaypointsComeFromTheLevel()
    {
        StartMission();
        Assert.Equal(new[] { "Point0", "Point1", "Point2" }, Get<WaypointGroup>("WayPoints").wayPoints.Select(t => t.name));
        var at = Find("RandomPoints").transform;
        Assert.True(at.gameObject.activeInHierarchy && at.GetComponent<randomPointOnNavMesh>().enabled);
        // Asks for a point on a 30-degree cap of radius 4 around the RandomPoints transform. The
        // point must lie 4 units from it and within 30 degrees of its forward.
        Vector3 p = UnitSphere.GetPointOnCap(30, at, 4);
        Assert.Equal(4, Vector3.Distance(at.position, p), 3);
        Assert.True(Vector3.Angle(at.forward, p - at.position) <= 30.01f);
        Assert.DoesNotContain("Exception", Log);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(20, 90)]
    [InlineData(90, 180)]
    public void UnitSpherePointsAreUnitLengthAndWithinTheCap(float inner, float outer)
    {
        // The points are random, so 200 are drawn for each row. The (0, 0) row requires both calls
        // to return straight forward.
        for (int i = 0; i < 200; i++)
        {
            Vector3 cap = UnitSphere.GetPointOnCap(outer), ring = UnitSphere.GetPointOnRing(inner, outer);
            Assert.Equal(1, cap.magnitude, 4);
            Assert.Equal(1, ring.magnitude, 4);
            Assert.InRange(Vector3.Angle(Vector3.forward, cap), 0, outer + 0.01f);
            Assert.InRange(Vector3.Angle(Vector3.forward, ring), inner - 0.01f, outer + 0.01f);
        }
    }
}
