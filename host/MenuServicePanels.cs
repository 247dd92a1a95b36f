// The menu's service panels: message box, reward panel, game-services sign-in (GPGinit, CloudSaver, loginButton),
// achievements and quests, settings, Facebook (FACEBOOK: Test, getScores, FBachivements, Pay), share and rate, the gift.
using UnityEngine;
using UnityEngine.UI;
using static Host.MasterLevelScene;

namespace Host
{
    public static class MenuServicePanels
    {
        /// <summary>
        /// Builds every service panel under canvas and wires each one to the level holder and the
        /// HUD's handlers. The steps run in a fixed order because later steps take objects made
        /// earlier: the reward panel goes into Achievements, the achievements panel goes into
        /// Quests, and the settings' sign-in button reuses the loginButton set up just before it.
        /// </summary>
        public static void Build(Transform canvas, levelHolder lh, hudMainMenu hud)
        {
            // open is the shared container that Panel receives for the settings, Facebook, share
            // and gift panels. The message box, reward, achievements and rate objects are built
            // without it.
            var open = SceneKit.UI("ServiceButtons", canvas).transform;
            MessageBox(canvas);
            var reward = RewardPanel(canvas);
            // The level holder keeps the reward panel's GameObject. The RewardPanel component
            // itself goes to Achievements below, which parents the reward lines under it.
            lh.RewardPanel = reward.gameObject;

            // GPGinit and CloudSaver share one root object, so this one GameObject yields both
            // components. The three textures are the pictures for the signed-out, signed-in and
            // no-picture states.
            var gpgGo = SceneKit.Obj("GPGinit", null, typeof(GPGinit), typeof(CloudSaver));
            var gpg = gpgGo.GetComponent<GPGinit>();
            var cs = gpgGo.GetComponent<CloudSaver>();
            cs.signedOutPicture = Tex("signedOut");
            cs.signedInPicture = Tex("signedIn");
            gpg.noPictureHolder = Tex("noPicture");
            // The service's achievements (those the scripts report) and quests, as its console defines them; added once
            // CloudSaver's Awake has set the plug-in up.
            GooglePlayGames.OurUtils.PlayGamesHelperObject.RunOnGameThread(() =>
            {
                var p = GooglePlayGames.PlayGamesPlatform.Instance;
                var q = p.Quests;
                // When the quest list already holds entries, the lambda returns at once, so a
                // second run adds no duplicate achievements or quests.
                if (q.All.Count > 0) return;
                // Each space-separated token gets the prefix, so "KILLS_1" becomes
                // "ACHIEVEMENT_ID_KILLS_1". The split yields 22 IDs, and the two calls after it
                // add two more, 24 in all.
                foreach (var id in ("BREAK_THE_ICE KILLS_1 KILLS_2 KILLS_3 HEADSHOTS_1 HEADSHOTS_2 HEADSHOTS_3 NO_SKIP PROJECTILE_1 PROJECTILE_2"
                    + " PROJECTILE_3 PROJECTILE_4 PISTOL_1 PISTOL_2 1 2 3 4 PLACEHOLDER_1 PLACEHOLDER_2 PLACEHOLDER_3 PLACEHOLDER_4").Split(' '))
                    p.AddAchievement("ACHIEVEMENT_ID_" + id);
                p.AddAchievement("YOUR_ACHIEVEMENT_ID_1");
                p.AddAchievement("YOUR_ACHIEVEMENT_ID_2");
                // Each quest call passes an identifier, a title, a description, an image address,
                // a service ID and a target amount: 50 gold for the first quest and 100 kills for
                // the second.
                q.Add("QuestGold", "Gold digger", "Earn 50 gold", "https://quests.example/gold.png", "QUEST_ID_PLACEHOLDER_1", 50);
                q.Add("QuestKills", "Zombie hunter", "Kill 100 zombies", "https://quests.example/kills.png", "QUEST_ID_KILLS", 100);
            });
            // The sign-in button calls hud.GPGauth, and the RawImage added to it gives the button
            // a picture surface. GPGinit keeps the button's label Text; the true argument lets
            // GetComponentInChildren find it even while it is inactive.
            var login = SceneKit.Button("LoginGPG", canvas, "SIGN IN", hud.GPGauth);
            login.gameObject.AddComponent<RawImage>();
            gpg.GPGButton = login.GetComponentInChildren<Text>(true);

            // canvas must already carry a loginButton component. Otherwise GetComponent returns
            // null and the assignments that follow throw a NullReferenceException.
            var lb = canvas.GetComponent<loginButton>();
            lb.logintAltText = SceneKit.UI("LoginHint", canvas);
            lb.statusTxt = SceneKit.Text("GPGStatus", canvas);
            lb.statusImage = SceneKit.UI("GPGStatusImage", canvas, typeof(RawImage)).GetComponent<RawImage>();

            // One achievements panel instance is shared by three users: loginButton, the "My
            // achievements" button and the quests panel's new-achievement button.
            var achGo = Achievements(canvas, reward);
            lb.achivemetsPanel = achGo;
            var google = SceneKit.UI("GooglePanel", canvas).transform;
            // Each Google panel button calls a HUD or GPGinit handler directly. The panel goes to
            // the level holder inactive.
            SceneKit.Button("Leaderboard", google, "Leaderboard", hud.leaderboardShow);
            SceneKit.Button("AchievementsUI", google, "Achievements", hud.achivementsShow);
            SceneKit.Button("ScoreRank", google, "Scores", gpg.scoreRank);
            SceneKit.Button("CloudSave", google, "Save", hud.GPGsaveToCloud);
            SceneKit.Button("CloudLoad", google, "Load", hud.GPGloadFromCloud);
            SceneKit.Button("SavedGames", google, "Saved games", hud.gpgShowSavesUI);
            SceneKit.Button("QuestsUI", google, "Quests", hud.gpgQuestUI);
            SceneKit.Button("OpenAchievements", google, "My achievements", () => achGo.SetActive(true));
            lh.GooglePanel = SceneKit.Inactive(google.gameObject);
            // Quests receives achGo so that its "+0 New achievement" button opens the same
            // achievements panel.
            lh.questsGO = Quests(canvas, achGo);

            var settings = Panel("Settings", canvas, open, typeof(setgame)).transform;
            var sg = settings.GetComponent<setgame>();
            // Field makes an input under settings and sends each finished edit (onEndEdit, not
            // every keystroke) to the given setgame method as the typed text. It returns the field
            // so it can be stored back on setgame.
            InputField Field(string name, UnityEngine.Events.UnityAction<string> set) { var f = SceneKit.Input(name, settings); f.onEndEdit.AddListener(set); return f; }
            // Inputs are wired by position, not by matching names: MoneyMultiplier feeds
            // sg.indexmultiplier and TechMultiplier feeds sg.weponmult.
            sg.zombieMultiplierinput = Field("ZombieMultiplier", sg.zombieMultiplier);
            sg.playerExpMultyplierInput = Field("ExpMultiplier", sg.playerExpMultiplier);
            sg.moneyMultyplierInput = Field("MoneyMultiplier", sg.indexmultiplier);
            sg.techmultiplierMultyplierInput = Field("TechMultiplier", sg.weponmult);
            sg.zmulti = SceneKit.Toggle("ZombieX2", settings);
            // The toggle's new value is ignored; every change, on or off, calls hitpoints2.
            sg.zmulti.onValueChanged.AddListener(on => sg.hitpoints2());
            // The control scheme is passed as a number: 1 for the simple layout, 2 for the
            // joystick.
            SceneKit.Button("ControlsSimple", settings, "Simple", () => lh._ControlsSetup(1));
            SceneKit.Button("ControlsJoystick", settings, "Joystick", () => lh._ControlsSetup(2));
            // This sign-in button has no label of its own. Its child Text starts as "Login" and
            // becomes loginButton's settings status text, separate from the canvas-level status
            // text set above.
            lb.butLog = SceneKit.Button("SignIn", settings, null, lb.Singin);
            lb.statusTxtSettings = SceneKit.Text("SignInText", lb.butLog.transform, "Login");

            Facebook(canvas, open);
            Share(canvas, open, lh);
            Rate(canvas);

            // The gift's contents are fixed here: 5 gold, 1000 money, 2 of the item in inventory
            // order 1, and the weapon in order 3.
            var gift = Panel("Gift", canvas, open, typeof(giveRewardOnDisable));
            var g = gift.GetComponent<giveRewardOnDisable>();
            g.goldQ = 5;
            g.moneyQ = 1000;
            g.inventoryOrder = 1;
            g.inventoryQuant = 2;
            g.weaponOrder = 3;
        }

        static void MessageBox(Transform canvas)
        {
            // The MessageBox root holds mesagesys and is not passed through Inactive; only the
            // inner panel is, and that panel is stored as m.panel.
            var go = SceneKit.UI("MessageBox", canvas, typeof(mesagesys));
            var m = go.GetComponent<mesagesys>();
            var panel = SceneKit.UI("MessagePanel", go.transform).transform;
            m.titleText = SceneKit.Text("MessageTitle", panel);
            m.messageText = SceneKit.Text("MessageText", panel);
            m.yesButton = SceneKit.Button("MessageYes", panel, "Ok");
            // Each label Text is looked up inside its button, with the true flag so inactive
            // children count, and stored on mesagesys beside the button.
            m.yesText = m.yesButton.GetComponentInChildren<Text>(true);
            m.noButton = SceneKit.Button("MessageNo", panel, "Cancel");
            m.noText = m.noButton.GetComponentInChildren<Text>(true);
            m.panel = SceneKit.Inactive(panel.gameObject);
        }

        /// <summary>
        /// Builds the reward panel with a title, a rewards text and an Ok button. It returns the
        /// component rather than the GameObject; Achievements uses its transform to parent the
        /// reward lines.
        /// </summary>
        static RewardPanel RewardPanel(Transform canvas)
        {
            var go = SceneKit.UI("RewardPanel", canvas, typeof(RewardPanel));
            var r = go.GetComponent<RewardPanel>();
            r.titleText = SceneKit.Text("RewardTitle", go.transform);
            r.rewardsText = SceneKit.Text("Rewards", go.transform);
            r.closeButton = SceneKit.Button("CloseRewardPanel", go.transform, "Ok");
            SceneKit.Inactive(go);
            return r;
        }

        static GameObject Achievements(Transform canvas, RewardPanel reward)
        {
            // The panel holds a title, a room transform, name, description and image fields, a
            // dummy object and the trophy prefab. It is built through Panel with no opener
            // container.
            var go = Panel("AchievementsPanel", canvas, null, typeof(LoadGPGachivements));
            var t = go.transform;
            var a = go.GetComponent<LoadGPGachivements>();
            a.AchivemntPanelTittle = SceneKit.Text("AchievementsTitle", t);
            a.achRoom = SceneKit.UI("AchievementRoom", t).transform;
            a.achTittle = SceneKit.Text("AchievementName", t);
            a.achDescript = SceneKit.Text("AchievementDescription", t);
            a.achImage = SceneKit.UI("AchievementImage", t, typeof(RawImage)).GetComponent<RawImage>();
            a.achivementDummy = SceneKit.UI("AchievementDummy", t);
            // The trophy button cloned per completed achievement; a tap collects its reward once.
            var b = SceneKit.Button("Trophy", t);
            // The trophy stores the achievements panel as RootObj, and its click calls
            // rewardForThisAch on its own GPGtrophy.
            var tr = b.gameObject.AddComponent<GPGtrophy>();
            b.onClick.AddListener(tr.rewardForThisAch);
            tr.AchImg = SceneKit.UI("TrophyImage", b.transform, typeof(RawImage)).GetComponent<RawImage>();
            tr.collectButton = SceneKit.UI("Collect", b.transform);
            tr.RootObj = go;
            a.achivementPrefab = SceneKit.Inactive(b.gameObject);
            // allInventory holds one sprite per item name, index for index, so item number i maps
            // to the sprite made from ItemNames[i].
            a.allInventory = new Sprite[GamePrefsPrefab.ItemNames.Length];
            for (int i = 0; i < a.allInventory.Length; i++) a.allInventory[i] = SceneKit.Sprite(GamePrefsPrefab.ItemNames[i]);
            // The reward's lines, shown on the reward panel.
            var r = reward.transform;
            a.moneyPic = SceneKit.UI("MoneyReward", r);
            a.moneyR = SceneKit.Text("Amount", a.moneyPic.transform);
            a.goldPic = SceneKit.UI("GoldReward", r);
            a.goldR = SceneKit.Text("Amount", a.goldPic.transform);
            a.inventory1Sprt = SceneKit.Image("Item1Reward", r);
            a.inventory1Pic = a.inventory1Sprt.gameObject;
            a.inv1Name = SceneKit.Text("Name", a.inventory1Pic.transform);
            a.inv1Quantity = SceneKit.Text("Quantity", a.inventory1Pic.transform);
            a.inventory2Sprt = SceneKit.Image("Item2Reward", r);
            a.inventory2Pic = a.inventory2Sprt.gameObject;
            a.inv2Name = SceneKit.Text("Name", a.inventory2Pic.transform);
            a.inv2Quantity = SceneKit.Text("Quantity", a.inventory2Pic.transform);
            // The four reward lines start hidden inside the reward panel, which is itself
            // inactive.
            foreach (var pic in new[] { a.moneyPic, a.goldPic, a.inventory1Pic, a.inventory2Pic }) pic.SetActive(false);
            return go;
        }

        static GameObject Quests(Transform canvas, GameObject achievements)
        {
            // Builds a loading indicator, a scroll view and an inactive quest button kept as
            // pPrefab. The panel itself is returned inactive.
            var go = SceneKit.UI("Quests", canvas, typeof(quests));
            var t = go.transform;
            var q = go.GetComponent<quests>();
            q.refresh = SceneKit.UI("QuestsLoading", t);
            var scroll = SceneKit.UI("QuestScroll", t, typeof(ScrollRect));
            q.qpanel = scroll.GetComponent<ScrollRect>();
            q.Qholder = SceneKit.UI("QuestHolder", scroll.transform).transform;
            // The cast throws InvalidCastException unless the holder's transform is a
            // RectTransform. ScrollRect.content needs that RectTransform, and the scroll view
            // moves whatever sits under it.
            q.questtransform = (RectTransform)q.Qholder;
            q.qpanel.content = q.questtransform;
            q.achivementNewButton = SceneKit.Button("NewAchievements", t, "+0 New achievement", () => achievements.SetActive(true)).gameObject;
            var p = SceneKit.Button("QuestButton", t);
            // colorLerp is given white and black but is left disabled.
            var lerp = p.gameObject.AddComponent<colorLerp>();
            lerp.colors = new[] { Color.white, Color.black };
            lerp.enabled = false;
            q.pImg = SceneKit.Image("QuestBanner", p.transform);
            q.pimageOver = SceneKit.Image("QuestOver", p.transform);
            q.pName = SceneKit.Text("QuestName", p.transform);
            q.pDesc = SceneKit.Text("QuestDescription", p.transform);
            q.pPrefab = SceneKit.Inactive(p.gameObject);
            return SceneKit.Inactive(go);
        }

        static void Facebook(Transform canvas, Transform open)
        {
            // One root object carries the Facebook scripts. The fourth type is resolved by name
            // from the Game assembly through Type.GetType, which returns null when no such type is
            // found.
            var fbGo = SceneKit.Obj("FACEBOOK", null, typeof(Test), typeof(getScores), typeof(FBachivements),
                System.Type.GetType("Facebook.Unity.Example.Pay, Game"));
            var test = fbGo.GetComponent<Test>();
            var panel = Panel("Facebook", canvas, open, typeof(FBbuttons));
            var t = panel.transform;
            var fb = panel.GetComponent<FBbuttons>();
            // The login button calls LoginLogutBtn, and its label is a separate child Text kept as
            // fb.logintext. Inbox, friends and save/load sit under FBLogin, the logged-in view,
            // while FBnotLogin is the logged-out one.
            var login = SceneKit.Button("LoginFacebook", t, null, fb.LoginLogutBtn);
            fb.logintext = SceneKit.Text("Text", login.transform);
            fb.FBnotLogin = SceneKit.UI("FBLoggedOut", t);
            fb.FBLogin = SceneKit.UI("FBLoggedIn", t);
            var inn = fb.FBLogin.transform;
            SceneKit.Button("FBInbox", inn, "Inbox", fb.ShowInbox);
            SceneKit.Button("FBFriends", inn, "Friends", fb.ShowFriends);
            fb.saveloadbutton = SceneKit.UI("FBSaveLoad", inn);
            SceneKit.Button("FBSave", fb.saveloadbutton.transform, "Save", fb.messagedialogsave);
            SceneKit.Button("FBLoad", fb.saveloadbutton.transform, "Load", fb.messageReadConfirm);
            fb.FBinboxNotif = SceneKit.UI("FBInboxNotice", inn);
            fb.logreward = SceneKit.Text("FBLoginReward", t, "Log in for a reward").gameObject;
            // The friend list text and the inbox panel sit inside the FBbuttons panel but are
            // assigned to the Test component on the root object.
            test.friendsText = SceneKit.Text("FBFriendsList", inn);
            test.inboxPanel = Panel("FBInboxPanel", t, null);

            // RawImage and testavatar share one object, and the Picture button calls RefreshS on
            // that same testavatar.
            var avatar = SceneKit.UI("FBAvatar", t, typeof(RawImage), typeof(testavatar));
            avatar.GetComponent<testavatar>().urlstring = "https://graph.example/me/picture.png";
            SceneKit.Button("FBAvatarRefresh", t, "Picture", avatar.GetComponent<testavatar>().RefreshS);

            var fa = fbGo.GetComponent<FBachivements>();
            // The achievement popup hangs from the canvas, not from the Facebook panel. Close
            // hides it, and fa.go points at it.
            var popup = SceneKit.UI("FBAchievement", canvas).transform;
            fa.Tittle = SceneKit.Text("FBAchievementTitle", popup);
            SceneKit.Button("FBPublish", popup, "Publish", fa.ClickedPublish);
            SceneKit.Button("FBShare", popup, "Share", fa.ShareToFacebook);
            SceneKit.Button("CloseFBAchievement", popup, "Close", () => popup.gameObject.SetActive(false));
            fa.go = popup.gameObject;
            SceneKit.Button("FBShowAchievement", t, "Achievement", () => fa.ShowAchivement("https://saves.example/og/achievement.html"));
        }

        static void Share(Transform canvas, Transform open, levelHolder lh)
        {
            // AudioSource and shareScript share the panel's object.
            var go = Panel("Share", canvas, open, typeof(AudioSource), typeof(shareScript));
            var t = go.transform;
            var s = go.GetComponent<shareScript>();
            s.VIDEOREWARDTEXT = SceneKit.Text("VideoRewardAmount", t);
            s.VideoRewardCount = SceneKit.Text("VideoRewardTimes", t);
            // The video reward button runs the level holder's _ShowRewardVideoHome; the other
            // buttons call shareScript methods. The buttons stored as GameObjects are the ones
            // shareScript holds.
            s.videorewardButton = SceneKit.Button("ShareVideoReward", t, "Watch video", lh._ShowRewardVideoHome).gameObject;
            s.shareButton = SceneKit.Button("ShareText", t, "Share", s.shareText).gameObject;
            SceneKit.Button("SharePicture", t, "Share picture", s.sharePicture);
            s.ratebutton = SceneKit.Button("RateGame", t, "Rate", s._rateUs).gameObject;
            // The Twitter and "Other" buttons pass an empty string to their share methods.
            s.SHARETW = SceneKit.Button("ShareTwitter", t, "Twitter", () => s.ShareToTW("")).gameObject;
            s.SHAREGPLUS = SceneKit.Button("ShareGplus", t, "Other", () => s.ShareToGplus("")).gameObject;
        }

        static void Rate(Transform canvas)
        {
            var go = SceneKit.UI("RateShare", canvas, typeof(rateShare));
            var r = go.GetComponent<rateShare>();
            // daysUntilPrompt is set to 3. Each popup button runs its rateShare handler first and
            // then hides the popup.
            r.daysUntilPrompt = 3;
            var popup = SceneKit.UI("RateUs", go.transform);
            SceneKit.Button("RateLater", popup.transform, "Later", r.later, () => popup.SetActive(false));
            SceneKit.Button("RateNever", popup.transform, "Never", r.never, () => popup.SetActive(false));
            SceneKit.Button("RateNow", popup.transform, "Rate", r._rateUs, () => popup.SetActive(false));
            // The popup is stored inactive in rateShare.RateUs.
            r.RateUs = SceneKit.Inactive(popup);
        }
    }
}
