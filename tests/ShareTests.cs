/*
 * Checks the share panel, the reward videos and the rate prompt from the main menu. Reward videos
 * become available only when a test sets androidCall.rewardVideoState to 1 on the Ads object.
 * Effects are read from gold, money, PlayerPrefs counters and the number of times a line was
 * logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShareTests : GameTest
{
    /// <summary>
    /// Throws if the object has no Button; it is used only on share and rate buttons.
    /// </summary>
    bool Interactable(string name) => Get<Button>(name).interactable;

    [Fact]
    public void ShareRateAndVideoAmountGrantOnceAndKeepTheAmount()
    {
        StartMenu();
        GamePrefs.missionProgress = 2;
        int gold = GamePrefs.gold;
        Run("click OpenShare");
        Wait(4);
        string amount = TextOf("VideoRewardAmount");
        // The video reward amount falls between 60 and 180, and the same amount must reappear when
        // the panel reopens.
        Assert.InRange(float.Parse(amount), 60, 180);
        Assert.False(Find("ShareVideoReward").activeSelf);
        // Second taps still open their targets, as the log counts show, yet gold rises by only 4
        // in all.
        Run("click ShareText", "click ShareText", "click SharePicture", "click ShareTwitter", "click ShareTwitter", "click ShareGplus", "click RateGame", "click RateGame");
        Assert.Equal(gold + 4, GamePrefs.gold);
        Assert.Equal(3, TimesLogged("startActivity(android.content.Intent.createChooser)"));
        Assert.Equal(2, TimesLogged("OpenURL: http://twitter.com/intent/tweet?text="));
        Assert.Equal(1, TimesLogged("OpenURL: https://plus.google.com/share"));
        Assert.Equal(2, TimesLogged("OpenURL: market://"));

        // Marks a video as ready, then closes and reopens the panel so it rebuilds with the video
        // offer.
        Run("click Ads androidCall.rewardVideoState 1", "click CloseShare", "click OpenShare");
        Wait(4);
        Assert.Equal(amount, TextOf("VideoRewardAmount"));
        Assert.True(Find("ShareVideoReward").activeSelf);
        // Share and rate buttons already used are no longer interactable, so a further tap pays
        // nothing.
        Assert.False(Interactable("ShareText") || Interactable("RateGame") || Interactable("ShareTwitter") || Interactable("ShareGplus"));
        Run("click ShareText");
        Assert.Contains("ShareText has no interactable button", Log);
        Assert.Equal(gold + 4, GamePrefs.gold);
    }

    [Fact]
    public void VideoButtonsShowWhileAVideoIsReadyAndAWatchedVideoPaysForItsPlace()
    {
        // The videoreward counter starts at 2.
        PlayerPrefs.SetInt("videoreward", 2);
        StartMenu();
        int money = GamePrefs.money, gold = GamePrefs.gold;
        Wait(5);
        Assert.False(Find("VideoReward").activeSelf);
        Run("click VideoReward");
        Assert.Contains("VideoReward is not active", Log);
        // No video is ready, so none is shown and nothing is paid.
        Get<androidCall>("Ads").showVideoForBroji(true, "main");
        Assert.Equal((money, gold, 2), (GamePrefs.money, GamePrefs.gold, PlayerPrefs.GetInt("videoreward")));

        Run("click Ads androidCall.rewardVideoState 1");
        // After the wait, both video buttons are visible, and the placement event is logged
        // exactly once.
        Wait(11);
        Assert.True(Find("VideoReward").activeSelf && Find("VideoRewardMission").activeSelf);
        Assert.Equal(1, TimesLogged("flurryMap(RewardDugmePrikazano!!pozicija***main)"));
        Run("click VideoReward");
        Assert.False(Find("VideoReward").activeSelf);
        Assert.Contains("showVideoForBroji(True, main)", Log);
        Assert.Equal("Cash +1\nGold +1", TextOf("Rewards"));
        Assert.True(Find("RewardPanel").activeSelf);
        // Watching pays 1 cash and 1 gold, and the counter drops from 2 to 1.
        Assert.Equal((money + 1, gold + 1, 1), (GamePrefs.money, GamePrefs.gold, PlayerPrefs.GetInt("videoreward")));
        Wait(5);
        Assert.False(Find("VideoRewardMission").activeSelf);

        // The last counted video of the five also pays 2 gold, and the count starts again.
        Run("click Ads androidCall.rewardVideoState 1", "wait 5", "click VideoRewardMission");
        // Money rises by 1 in total and gold by 1 + 1 + 2 = 4. The counter restarts at 5.
        Assert.Equal((money + 2, gold + 4, 5), (GamePrefs.money, GamePrefs.gold, PlayerPrefs.GetInt("videoreward")));
    }

    [Theory]
    [InlineData(3, 3, true, "RateNever", -5)]
    [InlineData(3, 3, true, "RateNow", -3)]
    [InlineData(2, 3, true, null, 3)]
    [InlineData(3, 2, true, null, 3)]
    [InlineData(3, 3, false, null, 3)]
    public void RatePromptComesAfterTheDaysUsesAndNet(int days, int uses, bool net, string answer, int rateKey)
    {
        PlayerPrefs.SetInt("DaysPlayed", days);
        PlayerPrefs.SetString("LastPlayDay", System.DateTime.Now.ToString("yyyy-MM-dd"));
        // Seeded one below the intended count, so the launch in StartMenu brings it to uses.
        PlayerPrefs.SetInt("brojPokretanjaNov", uses - 1);
        StartMenu();
        if (net) Run("click Ads androidCall.netState 1");
        // Half-second frames let 80 seconds of game time pass quickly.
        EngineHost.FrameStep = 0.5f;
        Wait(80);
        // Reloading the menu scene is where the prompt is checked.
        SceneManager.LoadScene("_MasterLevel");
        Wait(1);
        Assert.Equal(answer != null, Find("RateUs").activeSelf);
        // Without a prompt, the key keeps its value of 3, which is also the default read when the
        // key is absent.
        if (answer == null) { Assert.Equal(rateKey, PlayerPrefs.GetInt("brojPokretanjaRate", 3)); return; }
        Assert.Equal(uses + 3, PlayerPrefs.GetInt("brojPokretanjaRate"));
        Run("click " + answer);
        // RateNever stores -5 and RateNow stores -3; either answer closes the prompt.
        Assert.Equal(rateKey, PlayerPrefs.GetInt("brojPokretanjaRate"));
        Assert.False(Find("RateUs").activeSelf);
    }
}
