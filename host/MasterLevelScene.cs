// Builds the _MasterLevel menu scene: the Canvas (levelHolder, loginButton), the screen panels (stats bar, mission
// select, results), world select, the Ads object the scripts find by name, the music and the city behind the menu.
// The shop and service panels (with GPGinit and FACEBOOK) are built by MenuShopPanels and MenuServicePanels.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the menu scene as objects created in a fixed order: the Canvas with levelHolder
    /// first, then its background, the screen panels, world buttons, video reward and FPS counter,
    /// then root objects for ads, music and the city, and last the shop and service panels.
    /// levelHolder and MenuControl are given the same stats bar and mission select objects, so
    /// either can show or hide them. The stats bar is handed to the results panel and to the
    /// service panels so they can toggle it.
    /// </summary>
    public static class MasterLevelScene
    {
        public static void Build()
        {
            // Built first, so levelHolder.Awake creates _GamePrefs (and the saved progress loads) before the other scripts wake.
            var canvasGo = SceneKit.UI("Canvas", null, typeof(Canvas), typeof(levelHolder), typeof(loginButton));
            var canvas = canvasGo.transform;
            var lh = canvasGo.GetComponent<levelHolder>();
            lh.GamePrefsPrefab = (GameObject)Resources.Load("_GamePrefs");
            // Mission button sprites in the order done, current, locked.
            lh.buttonSprite = new[] { SceneKit.Sprite("missionDone"), SceneKit.Sprite("missionCurrent"), SceneKit.Sprite("missionLocked") };
            lh.fadein = Fade("FadeIn");
            lh.fadeout = Fade("FadeOut");

            var back = SceneKit.UI("Background", canvas, typeof(RawImage), typeof(randomImage), typeof(rectScroll));
            var random = back.GetComponent<randomImage>();
            random.imageBack = back.GetComponent<RawImage>();
            // Named textures for randomImage to choose from as the background.
            random.textures = new Texture[] { Tex("menuBack1"), Tex("menuBack2"), Tex("menuBack3") };

            var panels = SceneKit.UI("ScreenPanels", canvas, typeof(MenuControl)).transform;
            var mc = panels.GetComponent<MenuControl>();
            var hud = HudMenu(panels);
            // One object held by both MenuControl and levelHolder.
            mc.hudMenu = lh.hudMenu = hud.gameObject;
            mc.mainMenu = lh.mainMenu = MissionSelect(panels, lh);
            mc.statistics = StatisticsPanel(panels, hud.gameObject);

            // World buttons hide the mission select and stats bar first, so SelectMapType's showing them again refreshes the stars.
            var worlds = SceneKit.UI("WorldSelect", canvas).transform;
            // Each world button runs two listeners: first hide mission select and stats bar, then
            // SelectMapType with its index; "World4" passes 3.
            Button World(string name, int i) => SceneKit.Button(name, worlds, name, () => { lh.mainMenu.SetActive(false); lh.hudMenu.SetActive(false); }, () => lh.SelectMapType(i));
            World("StandardWorld", 0);
            lh.sniperWorldButton = World("SniperWorld", 1).gameObject;
            lh.World4Button = World("World4", 3).gameObject;
            // Both later worlds start locked; levelHolder keeps their objects.
            lh.sniperWorldButton.GetComponent<Button>().interactable = false;
            lh.World4Button.GetComponent<Button>().interactable = false;

            var video = SceneKit.Button("VideoReward", canvas, null, lh._ShowRewardVideoHome);
            lh.VideoRewardCount = SceneKit.Text("Count", video.transform);
            // The home video reward button starts hidden.
            lh.VideoRewardMainButton = SceneKit.Inactive(video.gameObject);

            var fps = SceneKit.Text("FPS", canvas);
            // HUDFPS writes into the same text it sits on.
            fps.gameObject.AddComponent<HUDFPS>().FPSBox = fps;

            SceneKit.Obj("Ads", null, typeof(androidCall));
            var music = SceneKit.Obj("Music", null, typeof(AudioSource), typeof(musicManager)).GetComponent<musicManager>();
            // The music plays through the AudioSource on its own object.
            music.source = music.GetComponent<AudioSource>();
            music.music = SceneKit.Clips("missionMusic", "menuMusic");
            City();

            MenuShopPanels.Build(canvas);
            MenuServicePanels.Build(canvas, lh, hud);
        }

        /// <summary>
        /// A fade template that disables itself through TimerDisable; its time is left at the
        /// component's default.
        /// </summary>
        static GameObject Fade(string name)
        {
            var t = SceneKit.Template(name, typeof(RectTransform), typeof(Image), typeof(TimerDisable)).GetComponent<TimerDisable>();
            t.disableDestroy = true;
            return t.gameObject;
        }

        static hudMainMenu HudMenu(Transform parent)
        {
            var go = SceneKit.UI("HUDMenu", parent, typeof(AudioSource), typeof(hudMainMenu));
            var h = go.GetComponent<hudMainMenu>();
            h.Level = SceneKit.Text("Level", go.transform, "0");
            h.Gold = SceneKit.Text("Gold", go.transform, "0");
            h.Money = SceneKit.Text("Money", go.transform, "0");
            h.Experience = SceneKit.Text("Experience", go.transform, "0");
            h.stars = SceneKit.Text("Stars", go.transform, "0");
            h.moneyCount = SceneKit.Clip("moneyCount");
            h.goldCount = SceneKit.Clip("goldCount");
            var light = SceneKit.Image("GoldLight", go.transform).gameObject;
            // The gold light blinks between yellow and white and starts inactive.
            light.AddComponent<colorLerp>().colors = new[] { Color.yellow, Color.white };
            h.goldLight = SceneKit.Inactive(light);
            return h;
        }

        static GameObject MissionSelect(Transform parent, levelHolder lh)
        {
            var menu = SceneKit.UI("MainMenu", parent).transform;
            var scroll = SceneKit.UI("MissionScroll", menu, typeof(ScrollRect), typeof(scrollRectScript));
            var holder = SceneKit.UI("Missions", scroll.transform);
            var sr = scroll.GetComponent<ScrollRect>();
            // Level buttons cloned into the Missions holder are what the scroll view moves.
            sr.content = (RectTransform)holder.transform;
            scroll.GetComponent<scrollRectScript>().scrollRect = sr;
            lh.buttonHolder = holder.transform;
            lh.myPrefab = LevelButton(holder.transform, scroll.GetComponent<scrollRectScript>());
            // One tap runs _FadeOut and PlaySelectedMission.
            SceneKit.Button("Play", menu, "Play", lh._FadeOut, lh.PlaySelectedMission);
            lh.VideoRewardMissionSelectButton = SceneKit.Inactive(SceneKit.Button("VideoRewardMission", menu, "Watch video", lh._ShowRewardVideoHome).gameObject);
            return menu.gameObject;
        }

        // The mission button levelHolder clones: kept inactive under the holder, as buildButtons and destroyButtons expect.
        static GameObject LevelButton(Transform holder, scrollRectScript scroll)
        {
            var b = SceneKit.Button("LevelButton", holder);
            var go = b.gameObject;
            var lb = go.AddComponent<levelButton>();
            b.onClick.AddListener(lb.loadSelectedLevel);
            lb.buttonImage = go.GetComponent<Image>();
            lb.selectedmission = SceneKit.UI("Selected", go.transform);
            lb.panelMaster = SceneKit.UI("Panel", go.transform);
            lb.star1 = SceneKit.Image("Star1", lb.panelMaster.transform).gameObject;
            lb.star2 = SceneKit.Image("Star2", lb.panelMaster.transform).gameObject;
            lb.star3 = SceneKit.Image("Star3", lb.panelMaster.transform).gameObject;
            lb.levelcounter = SceneKit.Text("Count", lb.panelMaster.transform);
            lb.bliss = SceneKit.UI("Bliss", go.transform);
            lb.Spacer = SceneKit.UI("Spacer", go.transform);
            lb.Frame = SceneKit.UI("Frame", go.transform);
            lb.portrait = SceneKit.Image("Portrait", lb.Frame.transform, SceneKit.Sprite("unknownzombie"));
            // The portrait frame starts hidden.
            SceneKit.Inactive(lb.Frame);
            lb.scrollF = scroll;
            return SceneKit.Inactive(go);
        }

        static GameObject StatisticsPanel(Transform parent, GameObject hud)
        {
            var go = SceneKit.UI("Statistics", parent, typeof(AudioSource), typeof(Statistics), typeof(missionScore));
            var t = go.transform;
            var s = go.GetComponent<Statistics>();
            go.GetComponent<AudioSource>().clip = SceneKit.Clip("cashCount");
            s.TittleText = SceneKit.Text("Title", t);
            // A count whose result is 0 keeps the label's text.
            Text Count(string name) => SceneKit.Text(name, t, "0");
            s.EnemiesKilled = Count("Kills");
            s.Headshots = Count("Headshots");
            // BulletsFired is bound to the "MultiKills" text.
            s.BulletsFired = Count("MultiKills");
            s.StarCount = Count("StarCount");
            s.ExperienceAdd = Count("ExperienceAdd");
            s.MoneyKills = Count("MoneyKills");
            s.MoneyHeadshots = Count("MoneyHeadshots");
            s.MoneyMulti = Count("MoneyMulti");
            s.MoneyStarsCombo = Count("MoneyStars");
            s.xpKills = Count("XpKills");
            s.xpHeadshots = Count("XpHeadshots");
            s.xpMulti = Count("XpMulti");
            s.xpStarsCombo = Count("XpStars");
            s.MoneyEarned = Count("MoneyEarned");
            // Stars start gray with their outline off.
            GameObject Star(string name) { var i = SceneKit.Image(name, t); i.color = Color.gray; i.gameObject.AddComponent<Outline>().enabled = false; return i.gameObject; }
            s.str1 = Star("Str1");
            s.str2 = Star("Str2");
            s.str3 = Star("Str3");
            var video = SceneKit.Button("RewardVideo", t, null, s._ShowRewardVideo);
            s.rewardVideoTEXT = SceneKit.Text("Text", video.transform);
            // The reward video button starts hidden.
            s.rewardVideoButt = SceneKit.Inactive(video.gameObject);
            s.videorewardplus = SceneKit.UI("VideoRewardPlus", t);
            s.plusrewardVideoTEXT = SceneKit.Text("Text", s.videorewardplus.transform);
            // Continue closes the results and shows the stats bar again, so it reads the level they gave.
            go.GetComponent<missionScore>().buton_ = SceneKit.Button("Continue", t, "Continue", () => go.SetActive(false), () => hud.SetActive(false), () => hud.SetActive(true));
            // The results panel starts hidden.
            return SceneKit.Inactive(go);
        }

        // The city behind the menu: qualityMaterialChoser picks its materials by quality.
        static void City()
        {
            var q = SceneKit.Obj("MenuCity", null, typeof(qualityMaterialChoser)).GetComponent<qualityMaterialChoser>();
            q.buildings = SceneKit.Obj("Buildings", q.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            q.street = SceneKit.Obj("Street", q.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            q.street.sharedMaterials = Mats("street", 3);
            q.buildingsMat = Mats("buildings_q", 4);
            q.streetMat0 = Mats("streetSide_q", 4);
            q.streetMat2 = Mats("streetRoad_q", 4);
        }

        static Material[] Mats(string prefix, int n)
        {
            var a = new Material[n];
            // Materials named prefix plus index, e.g. "buildings_q0" to "buildings_q3".
            for (int i = 0; i < n; i++) a[i] = new Material((Shader)null) { name = prefix + i };
            return a;
        }

        /// <summary>
        /// A 4x4 texture carrying only a name.
        /// </summary>
        internal static Texture2D Tex(string name) => new Texture2D(4, 4) { name = name };

        // An inactive panel, a button that opens it and one inside that closes it.
        internal static GameObject Panel(string name, Transform parent, Transform opener, params System.Type[] components)
        {
            var go = SceneKit.UI(name, parent, components);
            // Without an opener no open button is made, and the panel opens only from code.
            if (opener != null) SceneKit.Button("Open" + name, opener, name, () => go.SetActive(true));
            SceneKit.Button("Close" + name, go.transform, "Close", () => go.SetActive(false));
            return SceneKit.Inactive(go);
        }
    }
}
