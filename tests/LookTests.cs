using CnControls;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The player's look and camera in the test range, where the look turns the view.
public class LookTests : GameTest
{
    [Fact]
    public void LookTurnsAndClampsWhileTheCameraFollows()
    {
        StartMenu();
        GamePrefs.Tsensitivity = 2;
        Run("click OpenWeaponTest", "click PlayTest", "wait 8");
        Get<FPSPlayer>("FPS Player").goodeMode(true);
        var look = Get<SmoothMouseLook>("FPS Camera");
        var cam = Camera.main;
        Assert.Equal(100, look.sensitivity);
        Assert.Equal("lut2", cam.GetComponent<ColorCorrectionLookup>().lookupTexture.name);
        Assert.Equal(225, cam.layerCullDistances[13]);

        Run("click Turn180", "wait 1");
        Assert.Equal(180, look.transform.eulerAngles.y, 0);
        Run("click TurnLeft", "wait 1");
        Assert.Equal(90, look.transform.eulerAngles.y, 0);
        // The look stick (the input's horizontal axis) held for a second turns 2 x sensitivity degrees a frame.
        Run("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 1");
        Assert.Equal(210, look.transform.eulerAngles.y, 0);
        // The stick held up, then down: the pitch stops at 20 above and 55 below.
        var stick = new VirtualAxis("Vertical") { Value = 1 };
        CnInputManager.RegisterVirtualAxis(stick);
        Wait(2);
        Assert.Equal(340, look.transform.eulerAngles.x, 0);
        stick.Value = -1;
        Wait(3);
        CnInputManager.UnregisterVirtualAxis(stick);
        Assert.Equal(55, look.transform.eulerAngles.x, 0);

        // A landing dips the gun and brings it back within 0.35 s.
        var walker = Get<FPSRigidBodyWalker>("FPS Player");
        var sights = Get<Ironsights>("FPS Player");
        walker.jumping = true;
        Wait(0.5f);
        walker.jumping = false;
        float low = 0;
        for (int i = 0; i < 12; i++) { EngineHost.Frame(); low = Mathf.Min(low, sights.jumpAmt); }
        Assert.True(low < -0.03f && sights.jumpAmt == 0);

        // The body's head has eased toward the camera; its hands hold the grips.
        var body = Find("Body").GetComponent<Animator>();
        Assert.InRange(body.m_lookAtWeight, 0.99f, 1f);
        Assert.Equal(cam.transform.position, body.m_lookAtPosition);
        Assert.Equal(Find("RightGrip").transform.position, body.GetIKPosition(AvatarIKGoal.RightHand));
    }

    [Theory]
    [InlineData(10, -55, 20, 10)]
    [InlineData(30, -55, 20, 20)]
    [InlineData(-370, -55, 20, -10)]
    [InlineData(-60, -55, 20, -55)]
    public void ClampAngleWrapsThenClamps(float angle, float min, float max, float expected)
    {
        Assert.Equal(expected, SmoothMouseLook.ClampAngle(angle, min, max));
    }
}
