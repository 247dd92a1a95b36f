/*
 * Drives the game through the GameTest helpers (scenes, clicks, waits and the log) to check store
 * purchases, the Facebook features and the remote save. Purchases never go through a real store:
 * Deliver reads Purchaser's private static store controller by reflection and calls
 * ProcessPurchase itself. The save tests wrap their body in WithServer, which runs GameServer.dll
 * as a separate dotnet process on a free loopback port, points WWW_BASE_URL at it and kills it
 * afterwards. Saved reads back what the server holds through the game's own read confirmation,
 * then declines the load, so two saves can be compared field by field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceTests : GameTest
{
    [Fact]
    public void ShopBuysAnswerUnpaidAndOnlyADeliveredPurchaseGrantsAndIsSaved()
    {
        // The scene is loaded directly, without the menu. RestorePurchases runs before any wait,
        // while the store controller is not yet set up, so it logs the "Not initialized" failure.
        EngineHost.LoadFirstScene("_MasterLevel");
        Get<Purchaser>("Purchaser").RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not initialized.", Log);
        Wait(1);
        // The gold buy reaches the store, but the store answers with a failure message that says
        // no charges were made.
        Run("click OpenBuyGoldPanel", "click Gold120");
        Assert.Contains("InitiatePurchase fps001_coins_2", Log);
        Assert.Equal("Sorry! Your Purchase has failed. No charges were made", TextOf("MessageText"));
        // MessageYes dismisses that failure message. buyMoneySwitcher is forced to 7 before
        // Money2000 is pressed.
        Run("click MessageYes", "click Purchaser Purchaser.buyMoneySwitcher 7", "click OpenBuyMoneyPanel", "click Money2000");
        Assert.Equal(2, TimesLogged("Purchasing product")); // two buys reached the store, the unknown quantity none
        // Neither failed buy moved the balances; both start at zero in a fresh state.
        Assert.Equal(0, GamePrefs.gold + GamePrefs.money);
        // Delivering the product the first click asked for grants its 120 gold. Restart reloads
        // the game, so the assertion reads the saved value, not only the in-memory one.
        Deliver("fps001_coins_2");
        Restart();
        Assert.Equal(120, GamePrefs.gold);
    }

    [Theory]
    [InlineData("fps001_coins_1", 20, 0, null, 0)]
    [InlineData("fps001_coins_2", 120, 0, null, 0)]
    [InlineData("fps001_coins_3", 350, 0, null, 0)]
    [InlineData("fps001_coins_4", 650, 0, null, 0)]
    [InlineData("fps001_coins_5", 2200, 0, null, 0)]
    [InlineData("fps001_coins_6", 10000, 0, null, 0)]
    [InlineData("fps001_money_1", 0, 2000, null, 0)]
    [InlineData("fps001_money_2", 0, 12000, null, 0)]
    [InlineData("fps001_money_3", 0, 35000, null, 0)]
    [InlineData("fps001_money_4", 0, 65000, null, 0)]
    [InlineData("fps001_money_5", 0, 220000, null, 0)]
    [InlineData("fps001_money_6", 0, 1000000, null, 0)]
    [InlineData("fps001_permanent_1", 0, 0, "adverts", 1)]
    [InlineData("fps001_permanent_2", 0, 0, "moneyMultiplyer", 2)]
    [InlineData("fps001_permanent_3", 0, 0, "moneyMultiplyer", 3)]
    [InlineData("fps001_permanent_4", 0, 0, "goldMultiplyer", 2)]
    [InlineData("fps001_permanent_5", 0, 0, "goldMultiplyer", 3)]
    [InlineData("fps001_permanent_6", 0, 0, "unlockedGoldOnly", 1)]
    [InlineData("fps001_permanent_7", 0, 0, "unlockedNonGold", 1)]
    [InlineData("fps001_unknown", 5, 0, null, 0)]
    public void EachProductGrantsExactlyItsAmountOnce(string id, int gold, int money, string unlock, int value)
    {
        EngineHost.LoadFirstScene("_MasterLevel");
        // The short wait gives the purchaser time to initialize its store controller, which
        // Deliver reads through reflection.
        Wait(0.1f);
        // Both balances start at 7, so a grant to the wrong currency, or a reset to zero, shows up
        // as a mismatch.
        GamePrefs.gold = GamePrefs.money = 7;
        if (id == "fps001_unknown") // a product the store sells and the game does not know
            UnityPurchasing.Initialize(Get<Purchaser>("Purchaser"), ConfigurationBuilder.Instance(StandardPurchasingModule.Instance()).AddProduct(id, ProductType.Consumable));
        // Delivers each product once. The expected totals then show that one delivery grants
        // exactly the product's amount.
        Deliver(id);
        Wait(1);
        // Checked in PlayerPrefs, which is what persists, and in GamePrefs, which is what is in
        // memory. In the unknown product's row, 5 gold is still added, alongside the message.
        Assert.Equal((7 + gold, 7 + money), (PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("money")));
        Assert.Equal((7 + gold, 7 + money), (GamePrefs.gold, GamePrefs.money));
        Assert.Equal(id == "fps001_unknown", Find("MessagePanel").activeSelf);
        if (id == "fps001_unknown") Assert.Equal("Unrecognized product", TextOf("MessageText"));
        if (unlock == null) return;
        // The unlock column names a public static field of GamePrefs, which is read by reflection
        // and cast to int.
        Assert.Equal(value, (int)typeof(GamePrefs).GetField(unlock).GetValue(null));
        // The flag is also persisted under its own name, and the product id key is set to 1,
        // recording the permanent product.
        Assert.Equal((value, 1), (PlayerPrefs.GetInt(unlock), PlayerPrefs.GetInt(id)));
    }

    [Fact]
    public void FacebookLoginFriendsInboxAchievementShareAndCanvasPay()
    {
        StartMenu();
        Run("click OpenFacebook");
        Assert.Equal("Login with Facebook", TextOf("LoginFacebook/Text"));
        Assert.False(Find("FBLoggedIn").activeSelf);
        Run("click LoginFacebook");
        // Login writes both keys; logging out later removes "iohas", as the end of this test
        // checks.
        Assert.Equal(("1", 1), (PlayerPrefs.GetString("iohas"), PlayerPrefs.GetInt("loginfb")));
        Assert.Equal(("Logout from Facebook", true), (TextOf("LoginFacebook/Text"), Find("FBLoggedIn").activeSelf));
        // Posts a friend named Ann to /me/friends, so the friends list opened next shows exactly
        // that name.
        FB.API("/me/friends", HttpMethod.POST, null, new Dictionary<string, string> { { "name", "Ann" } });
        Run("click FBFriends", "click FBInbox");
        Assert.Equal("Ann", TextOf("FBFriendsList"));
        Assert.True(Find("FBInboxPanel").activeSelf);

        // ShowAchivement called with an empty string leaves the achievement panel hidden.
        Run("click FACEBOOK FBachivements.ShowAchivement \"\"");
        Assert.False(Find("FBAchievement").activeSelf);
        Run("click FBShowAchievement", "click FBPublish");
        Assert.Equal("Debug.", TextOf("MessageTitle"));
        // The published achievement is read back through Graph from /me/achievements.
        Assert.Contains("og/achievement.html", Graph("/me/achievements"));
        Run("click MessageYes", "click FBShare");
        Assert.False(Find("MessagePanel").activeSelf);
        Assert.Contains("My High Score", Graph("/me/feed"));

        // MenuBase.Press triggers the example menu's "Call Pay" button by its label. After a short
        // wait, the panel's LastResponse reports the order as unpaid.
        MenuBase.Press("Call Pay");
        Wait(0.1f);
        Assert.Contains("The order was not paid.", Find("FACEBOOK").GetComponent<MenuBase>().LastResponse);

        // The same button now logs out.
        Run("click LoginFacebook");
        Assert.False(PlayerPrefs.HasKey("iohas"));
        Assert.Equal(("Login with Facebook", true), (TextOf("LoginFacebook/Text"), Find("FBLoggedOut").activeSelf));
    }

    [Fact]
    public void AchievementPublishAndShareErrorsShowAMessage()
    {
        StartMenu();
        // IsInitialized is forced to false by reflection, so both publish and share go down their
        // error paths.
        typeof(FB).GetProperty("IsInitialized").SetValue(null, false);
        Run("click OpenFacebook", "click FBShowAchievement", "click FBPublish");
        Assert.Equal("Something went wrong.", TextOf("MessageTitle"));
        Run("click MessageYes", "click FBShare");
        Assert.Equal("ShareLink Error.", TextOf("MessageTitle"));
    }

    [Fact]
    public void WithoutUserOrServerTheSaveRefusesAndChangesNothing()
    {
        StartMenu();
        // With no user logged in, both the save and read confirmations vibrate and show "Cannot
        // find user".
        Run("click FACEBOOK getScores.buttonSaveconfirm", "click FACEBOOK getScores.buttonReadconfirm");
        Assert.Contains("Vibrate", Log);
        Assert.Equal("Cannot find user", TextOf("MessageText"));
        GamePrefs.gold = 9;
        // Gold is set to 9 so the failed load below can be shown to leave it unchanged. No server
        // is started in this test, so the save cannot resolve its host.
        Run("click MessageYes", "click OpenFacebook", "click LoginFacebook", "click CloseFacebook", "click OpenFacebook", "click FBSave", "wait 1");
        Assert.Equal(("Unable to save game", "Cannot resolve destination host"), (TextOf("MessageTitle"), TextOf("MessageText")));
        Run("click MessageYes", "click FBLoad");
        Assert.Equal("Error @ read data", TextOf("MessageTitle"));
        Assert.Equal(9, GamePrefs.gold);
    }

    [Fact]
    public void SaveOnTheServerThenLoadItBackAfterAConfirmation()
    {
        WithServer(() =>
        {
            StartMenu();
            Run("click OpenFacebook", "click LoginFacebook", "click CloseFacebook", "click OpenFacebook", "click FBLoad");
            // A freshly started server holds no save for this user.
            Assert.Equal("No save data found", TextOf("MessageTitle"));
            GamePrefs.gold = 77;
            Run("click MessageYes", "click FBSave", "wait 1");
            Assert.Equal("Game saved", TextOf("MessageTitle"));
            // Gold is changed after saving. The load first asks for confirmation and names the
            // saved date, and gold stays 5 until MessageYes accepts.
            GamePrefs.gold = 5;
            Run("click MessageYes", "click FBLoad");
            Assert.Equal("Load game", TextOf("MessageTitle"));
            Assert.Contains(PlayerPrefs.GetString("lastsavedate"), TextOf("MessageText"));
            Assert.Equal(5, GamePrefs.gold);
            Run("click MessageYes");
            Assert.Equal(77, GamePrefs.gold);
        });
    }

    [Fact]
    public void AnotherDevicesSaveOffersTheConflictAndRoundTripsEveryFieldItWrites()
    {
        WithServer(() =>
        {
            StartMenu();
            // Each integer field gets a distinct value (i + 2), so a field that was dropped or
            // swapped with another compares unequal after the round trip.
            var ints = new[] { "gold", "money", "experience", "techLevel", "currentWeapon1", "currentWeapon2", "adverts", "unlockedGoldOnly", "unlockedNonGold", "goldMultiplyer", "moneyMultiplyer" };
            for (int i = 0; i < ints.Length; i++) typeof(GamePrefs).GetField(ints[i]).SetValue(null, i + 2);
            // One element of each array is set at index name length % 7, holding the name's
            // length. For example, "InventoryList" has 13 letters, so element 6 becomes 13.
            foreach (var a in new[] { "InventoryList", "WeaponUpgrades1", "WeaponUpgrades2", "WeaponUpgrades3", "WeaponUpgrades4", "WeaponUpgrades5", "collectedAchivements" })
                ((int[])typeof(GamePrefs).GetField(a).GetValue(null))[a.Length % 7] = a.Length;
            GamePrefs.OwnedWeapons[4] = true;
            GamePrefs.Tsensitivity = 2.5f;
            GameSettings.slot2Unlock = GameSettings.slot3Unlock = true;
            // Star s of world w is set for missions m < 5 - s - w. For example, standard star1
            // covers missions 0 to 3, and World4 star3 (5 - 3 - 2 = 0) covers none.
            var worlds = new[] { "standard", "sniper", "World4" };
            for (int w = 0; w < 3; w++)
                for (int s = 1; s <= 3; s++) PlayerPrefsX.SetBoolArray("star" + s + worlds[w], Enumerable.Range(0, 60).Select(m => m < 5 - s - w).ToArray());
            Run("click OpenFacebook", "click LoginFacebook", "click FACEBOOK getScores.buttonSaveconfirm", "wait 1", "click MessageYes");
            var saved = Saved();

            // Wiping PlayerPrefs and restarting makes the local data differ from the server save,
            // so the login that follows offers the conflict.
            PlayerPrefs.DeleteAll();
            Restart();
            Run("click OpenFacebook", "click LoginFacebook", "wait 1");
            Assert.Equal("Save conflict", TextOf("MessageTitle"));
            Run("click MessageYes", "wait 1");
            // Progress 4, with Level3 done and Level4 current, matches standard star1 being set
            // for missions 0 to 3.
            Assert.Equal(4, GamePrefs.missionProgress);
            Assert.Equal(("missionDone", "missionCurrent"), (Get<UnityEngine.UI.Image>("Level3").sprite.name, Get<UnityEngine.UI.Image>("Level4").sprite.name));
            var again = Saved();
            // Compares every public field of the two Player reads, the one before the wipe and the
            // one after loading, except the four excluded by name.
            foreach (var f in typeof(Player).GetFields().Where(f => !new[] { "savedate", "fakeudid", "DaysPlayed", "LastPlayDay" }.Contains(f.Name)))
                Assert.True(Equals(f.GetValue(saved), f.GetValue(again)), f.Name + ": " + f.GetValue(saved) + " became " + f.GetValue(again));
        });
    }

    [Fact]
    public void ASaveFromBeforeTheSniperAndWorld4StarsLoadsWhole()
    {
        WithServer(() =>
        {
            StartMenu();
            // Only missions 0 and 1 get a first star, which is what the load is expected to turn
            // into progress 2.
            PlayerPrefsX.SetBoolArray("star1standard", Enumerable.Range(0, 60).Select(m => m < 2).ToArray());
            Run("click OpenFacebook", "click LoginFacebook", "click FBSave", "wait 1", "click MessageYes");
            // The same save as one written before the sniper and world-4 stars were kept.
            string db = Environment.GetEnvironmentVariable("WWW_BASE_URL") + "/db/", keys = "?k1=aZombieDeadCity&k2=110&k3=score";
            var http = new System.Net.Http.HttpClient();
            // Strips every "star?sniper" and "star?world4" entry, with its trailing comma, from
            // the raw saved JSON.
            string old = System.Text.RegularExpressions.Regex.Replace(http.GetStringAsync(db + "r.php" + keys).Result, "\"star.(sniper|world4)\":\"[^\"]*\",", "");
            // Writes the stripped text back under the same keys, replacing the save on the server.
            http.GetStringAsync(db + "w.php" + keys + "&data=" + Uri.EscapeDataString(old)).Wait();
            Run("click FBLoad", "click MessageYes");
            // Loading the older shape must not throw on the absent arrays, and it still yields
            // progress and current mission 2.
            Assert.DoesNotContain("NullReferenceException", Log);
            Assert.Equal((2, 2), (GamePrefs.missionProgress, GamePrefs.currentMission));
        });
    }

    // A downloaded levels table replaces the bundled one for the session.
    [Fact]
    public void TheDownloadedLevelsTableIsUsed()
    {
        // A temporary data directory holds a one-row autolevels.csv, passed to the server as its
        // --data folder.
        string data = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(data, "autolevels.csv"), "GoBackLoop,PlayerPoint1\n1,1 1\n");
        WithServer(() =>
        {
            StartMenu();
            // After the menu starts, GameSettings.data holds exactly that one row.
            Assert.Equal("1 1", Assert.Single(GameSettings.data)["PlayerPoint1"]);
        }, data);
    }

    static string Graph(string path)
    {
        // The answer is set inside the callback, so a result is returned only if FB.API invokes
        // the callback before it returns; otherwise null comes back.
        string answer = null;
        FB.API(path, HttpMethod.GET, r => answer = r.RawResult);
        return answer;
    }

    // A purchase delivered by the store, as only a test may: a product of the store the Purchaser holds.
    static void Deliver(string id)
    {
        // The store controller is a private static field of Purchaser, read by reflection.
        var store = (IStoreController)typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // ProcessPurchase is called directly, with event args for that product, as the store would
        // after a completed payment.
        Get<Purchaser>("Purchaser").ProcessPurchase(new PurchaseEventArgs(store.products.WithID(id)));
    }

    // What the save server holds, as the game reads it back before asking to load it (then cancelled).
    Player Saved()
    {
        // The read confirmation downloads the save into getScores.player. The one-second wait
        // covers the request.
        Run("click FACEBOOK getScores.buttonReadconfirm", "wait 1");
        var read = Get<getScores>("FACEBOOK").player;
        // MessageNo declines the load, so the local data stays as it was.
        Run("click MessageNo");
        return read;
    }

    // Runs the body with the save server stand-in started as its own program on a free port (tables from data, or the bundled ones).
    static void WithServer(Action body, string data = null)
    {
        // Binding to port 0 lets the system choose a free port. The listener is then stopped so
        // the server can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // The data folder defaults to Resources in the test output directory.
        var server = Process.Start(new ProcessStartInfo("dotnet")
        {
            ArgumentList = { Path.Combine(AppContext.BaseDirectory, "GameServer.dll"), "--port", port.ToString(), "--data", data ?? Path.Combine(AppContext.BaseDirectory, "Resources") },
            RedirectStandardOutput = true, RedirectStandardError = true,
        });
        try
        {
            // The first line on stdout means the server is ready. A null read means it exited, and
            // its stderr goes into the exception.
            if (server.StandardOutput.ReadLine() == null) throw new InvalidOperationException("save server did not start: " + server.StandardError.ReadToEnd());
            // Remaining stdout is drained in the background, so a full pipe does not block the
            // server.
            _ = server.StandardOutput.ReadToEndAsync();
            // The game builds its server URLs from this variable.
            Environment.SetEnvironmentVariable("WWW_BASE_URL", "http://127.0.0.1:" + port);
            body();
        }
        finally { server.Kill(); server.WaitForExit(); }
    }
}
