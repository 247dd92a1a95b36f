/*
 * Drives the game's Google Play Games layer through the PlayGamesPlatform singleton: signing in
 * and out shows and hides the service panels, achievements are reported, listed and rewarded,
 * scores add up to a stored total, quests are listed and incremented, and cloud saves go both
 * ways. Each test starts the menu through the shared base, signs in by clicking LoginGPG and
 * waiting, then sends typed click commands. Reports go through GPGinit statics, and the results
 * are read back from the platform, UI text, PlayerPrefs, GamePrefs and the log.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameServicesTests : GameTest
{
    static PlayGamesPlatform Gpg => PlayGamesPlatform.Instance;

    /// <summary>
    /// Three seconds lets the whole sign-in finish. Tests that click LoginGPG without waiting see
    /// the state partway through the flow.
    /// </summary>
    void SignIn() { Run("click LoginGPG"); Wait(3); }

    /// <summary>
    /// Reads one achievement's completion back from the platform. It returns -1 when the id is not
    /// listed, or when the callback has not run within the tenth of a second waited after asking.
    /// </summary>
    double Percent(string id)
    {
        double p = -1;
        Gpg.LoadAchievements(a => p = a.FirstOrDefault(x => x.id == id)?.percentCompleted ?? -1);
        Wait(0.1f);
        return p;
    }

    [Fact]
    public void SignInShowsTheServicePanelsAndSignOutHidesThem()
    {
        StartMenu();
        Wait(1);
        // The welcome text and status are set right after the click, with no wait. A second click
        // while signed in starts signing out, which needs the three seconds waited below before
        // the panels hide.
        Run("click LoginGPG");
        Assert.Equal("Welcome Player", TextOf("LoginGPG/Text"));
        Assert.Equal("Signed in as Player", Get<CloudSaver>("GPGinit").statusText);
        Run("click LoginGPG");
        Assert.Equal("Signing out.", TextOf("LoginGPG/Text"));
        Wait(3);
        Assert.False(Find("GooglePanel").activeSelf);
        Assert.False(Find("Quests").activeSelf);
        Assert.True(Find("LoginHint").activeSelf);
        Assert.Equal("Not signed in", TextOf("GPGStatus"));
        SignIn();
        Assert.True(Find("GooglePanel").activeSelf);
        Assert.True(Find("Quests").activeSelf);
        Assert.False(Find("LoginHint").activeSelf);
        Assert.Equal("Signed in as Player", TextOf("GPGStatus"));
        Assert.Equal("Logout", TextOf("SignInText"));
        // The settings SignIn button is not interactable while signed in. The click command
        // reports this in the log instead of pressing it.
        Run("click OpenSettings", "click SignIn");
        Assert.Contains("SignIn has no interactable button", Log);
    }

    [Fact]
    public void ACompletedAchievementIsListedAndItsRewardIsGrantedOnce()
    {
        StartMenu();
        // The achievement is registered with the service first, so that the report below has
        // something to complete.
        Gpg.AddAchievement("ACHIEVEMENT_ID_02");
        Find("AchievementsPanel").SetActive(true);
        // Before sign-in the panel shows only a prompt and lists no trophies.
        Assert.Equal("Sign in to see achievement", TextOf("AchievementsTitle"));
        Run("click CloseAchievementsPanel");
        SignIn();
        GPGinit.ReportAchivement(100, "ACHIEVEMENT_ID_02");
        Run("click OpenAchievements");
        Wait(1);
        // One completed achievement gives one trophy. Opening the list stores that count as
        // finishAch, the last-seen number that the new-achievement badge compares against.
        Assert.Equal(1, Find("AchievementRoom").transform.childCount);
        Assert.Equal(1, PlayerPrefs.GetInt("finishAch"));
        // Balances are taken before the reward is claimed, so the last asserts can show that it
        // was added only once.
        int gold = GamePrefs.gold, money = GamePrefs.money;
        var trophy = Find("AchievementRoom/Trophy(Clone)").GetComponent<GPGtrophy>();
        Run("click AchievementRoom/Trophy(Clone)");
        Assert.Equal("ACHIEVEMENT_ID_02", TextOf("RewardTitle"));
        Assert.Equal("Cash +20000\nGold +30", TextOf("Rewards"));
        Assert.Equal(1, GamePrefs.collectedAchivements[trophy.achNum]);
        // Clicking again, then closing and reopening, rebuilds the list. The Collect marker is
        // then hidden and a further click adds nothing, so the totals end at +30 gold and +20000
        // money rather than twice that.
        Run("click AchievementRoom/Trophy(Clone)", "click CloseRewardPanel", "click CloseAchievementsPanel", "click OpenAchievements");
        Wait(1);
        Assert.False(Find("AchievementRoom/Trophy(Clone)/Collect").activeSelf);
        Run("click AchievementRoom/Trophy(Clone)");
        Assert.Equal(gold + 30, GamePrefs.gold);
        Assert.Equal(money + 20000, GamePrefs.money);
    }

    [Fact]
    public void AchievementsOpenedBeforeTheirListHasLoadedAreListedWhenItArrives()
    {
        StartMenu();
        // LoginGPG is clicked without a wait, so the panel opens while sign-in and the achievement
        // list are still pending. The three-second wait lets the list arrive and fill the room.
        Run("click LoginGPG");
        GPGinit.ReportAchivement(100, "ACHIEVEMENT_ID_1");
        Find("AchievementsPanel").SetActive(true);
        Wait(3);
        Assert.Equal(1, Find("AchievementRoom").transform.childCount);
        Assert.Equal(1, PlayerPrefs.GetInt("finishAch"));
    }

    /// <summary>
    /// Row two: 5 of 20 is 25 percent when mn is 0, and mn 50 halves it to 12.5. A report made
    /// before sign-in reaches nothing, so the achievement later reads 0 and no key is kept. An id
    /// the service lacks reads -1. Signed in, that failed report leaves the computed 12.5 under the
    /// id, while row one, with current 0, keeps nothing.
    /// </summary>
    [Theory]
    [InlineData(0f, 10f, 5f, true, "NOT_ON_THE_SERVICE", -1.0, -1f)]
    [InlineData(5f, 20f, 0f, true, "ACHIEVEMENT_ID_1", 25.0, -1f)]
    [InlineData(5f, 20f, 50f, true, "ACHIEVEMENT_ID_1", 12.5, -1f)]
    [InlineData(5f, 20f, 50f, false, "ACHIEVEMENT_ID_1", 0.0, -1f)]
    [InlineData(5f, 20f, 50f, true, "NOT_ON_THE_SERVICE", -1.0, 12.5f)]
    public void AchievementPercentIsScaledAndReportedSignedInOnlyAndKeptWhenAReportFails(float current, float max, float mn, bool signedIn, string id, double percent, float kept)
    {
        StartMenu();
        if (signedIn) SignIn();
        GPGinit.ReportAndCalcAchivementPercent(current, max, mn, id);
        Wait(0.1f);
        // Signing in only after the report is needed so the platform can be queried. The 0 read
        // afterwards shows that the earlier report is not replayed.
        if (!signedIn) SignIn();
        Assert.Equal(percent, Percent(id));
        // -1 stands for no key stored under the achievement id.
        Assert.Equal(kept, PlayerPrefs.HasKey(id) ? PlayerPrefs.GetFloat(id) : -1f);
    }

    [Fact]
    public void ScoresAddUpToTheStoredTotalWhichTheLeaderboardLists()
    {
        StartMenu();
        // The stored total starts at 100. The report of 5 fails before sign-in, yet it still
        // counts: after the signed-in report of 7 the total is 100 + 5 + 7 = 112.
        PlayerPrefs.SetInt("report", 100);
        GPGinit.ReportScore(5, "LEADERBOARD_ID_KILLS");
        SignIn();
        Assert.Contains("Failed to report score", Log);
        GPGinit.ReportScore(7, "LEADERBOARD_ID_KILLS");
        Wait(0.1f);
        Assert.Equal(112, PlayerPrefs.GetInt("report"));
        // The leaderboard query logs one entry at rank 1 with the stored total. The native UIs log
        // the board's score and the first achievement at 0%.
        Run("click ScoreRank", "click Leaderboard", "click AchievementsUI");
        Assert.Contains("Got 1 scores", Log);
        Assert.Contains("\t1 112 ", Log);
        Assert.Contains("Leaderboards UI: LEADERBOARD_ID_KILLS 112", Log);
        Assert.Contains("Achievements UI: ACHIEVEMENT_ID_BREAK_THE_ICE 0%", Log);
    }

    [Fact]
    public void QuestsAreListedWithTheirBannersAndAButtonShowsItsQuest()
    {
        StartMenu();
        string png = Png(24, 12);
        // Adds a third quest whose banner is a local 24 by 12 PNG file, next to the two quests the
        // platform already holds.
        Gpg.Quests.Add("QuestPng", "Sharpshooter", "Ten headshots", new Uri(png).AbsoluteUri, "QUEST_ID_HEADSHOTS", 10);
        SignIn();
        // Four seconds lets the banners load. The width is checked after the file is deleted, so
        // the texture must already have been read.
        Wait(4);
        File.Delete(png);
        var holder = Find("QuestHolder").transform;
        Assert.Equal(3, holder.childCount);
        var third = holder.GetChild(2);
        Assert.Equal("Sharpshooter", third.Find("QuestName").GetComponent<Text>().text);
        Assert.Equal("Ten headshots", third.Find("QuestDescription").GetComponent<Text>().text);
        Assert.Equal(24, third.Find("QuestBanner").GetComponent<Image>().sprite.texture.width);
        Assert.Equal(new Vector2(510, 272), ((RectTransform)holder).sizeDelta);
        // Invoking the third row's button accepts its quest and leaves the other two Open.
        third.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { "QuestGold Open", "QuestKills Open", "QuestPng Accepted" }, Gpg.Quests.All.Select(q => q.Id + " " + q.State));
        // Only the increment of 4 shows in the final count, so the calls with 0 and with a
        // negative amount add nothing.
        GPGinit.incrementQuest("QUEST_ID_HEADSHOTS", 0);
        GPGinit.incrementQuest("QUEST_ID_HEADSHOTS", -3);
        GPGinit.incrementQuest("QUEST_ID_HEADSHOTS", 4);
        Assert.Equal(4UL, Gpg.Quests.Find("QuestPng").CurrentCount);
    }

    /// <summary>
    /// Two achievements complete in each row. The badge shows completed minus the stored finishAch
    /// when that is positive, with the plural text for 2, and it stays hidden once 2 or more were
    /// already seen.
    /// </summary>
    [Theory]
    [InlineData(0, "+2 New achievement's")]
    [InlineData(1, "+1 New achievement")]
    [InlineData(2, null)]
    [InlineData(3, null)]
    public void NewAchievementsAreCountedAgainstTheLastSeenCount(int finishAch, string shown)
    {
        StartMenu();
        PlayerPrefs.SetInt("finishAch", finishAch);
        Run("click LoginGPG");
        GPGinit.ReportAchivement(100, "ACHIEVEMENT_ID_1");
        GPGinit.ReportAchivement(100, "ACHIEVEMENT_ID_4");
        Wait(4);
        Assert.Equal(shown != null, Find("NewAchievements").activeSelf);
        if (shown != null) Assert.Equal(shown, TextOf("NewAchievements/Text"));
    }

    [Fact]
    public void TheGiftGrantsAndSavesToTheCloudWhichLoadsBack()
    {
        StartMenu();
        // Invoking CloudSaver.AutoSave on GPGinit while signed out only prompts for sign-in. After
        // signing in, SavedGames leaves no message showing.
        Run("click GPGinit CloudSaver.AutoSave");
        Assert.Equal("Sign in to use cloud saves", TextOf("MessageText"));
        Run("click MessageYes");
        SignIn();
        Run("click SavedGames");
        Wait(0.1f);
        Assert.False(Find("MessagePanel").activeSelf);
        // InventoryList[1] and OwnedWeapons[3] are checked because the gift also grants two of
        // that item and that weapon.
        int gold = GamePrefs.gold, money = GamePrefs.money, items = GamePrefs.InventoryList[1];
        Run("click OpenGift");
        // The gift's grant lands only after a delay of about a second, hence the 1.1-second wait.
        Wait(1.1f);
        Assert.Equal((gold + 5, money + 1000, items + 2, true), (GamePrefs.gold, GamePrefs.money, GamePrefs.InventoryList[1], GamePrefs.OwnedWeapons[3]));
        Assert.False(Find("MessagePanel").activeSelf);
        // Gold is changed locally so that the cloud copy differs from it. Yes on the conflict
        // prompt takes the cloud copy, which already holds the gift.
        GamePrefs.gold = 1;
        Run("click CloudLoad");
        Wait(0.1f);
        Assert.Equal("Save conflict", TextOf("MessageTitle"));
        Run("click MessageYes");
        Assert.Equal(gold + 5, GamePrefs.gold);
        Run("click CloseGift");
        Wait(1.1f);
        // Once the gift is closed and its delay has passed, the object is gone, so finding it
        // throws.
        Assert.Throws<InvalidOperationException>(() => Find("Gift"));
        Run("click CloudSave");
        Wait(0.1f);
        Assert.Equal("Game saved", TextOf("MessageTitle"));
        // After an explicit save, a local change is undone again by loading through SavedGames and
        // accepting.
        GamePrefs.gold = 1;
        Run("click MessageYes", "click SavedGames");
        Wait(0.1f);
        Run("click MessageYes");
        Assert.Equal(gold + 5, GamePrefs.gold);
    }
}
