// The mission HUD ("HUD Control"): HUDControl, LevelManger and InventoryControl with the widgets, buttons and
// popup prefabs they use, and the handlers the inspector binds to the buttons a player taps.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class HudBuilder
    {
        public static void Build(FPSPlayer player, PlayerWeapons weapons, Camera cam, Camera sniperCam, SmoothMouseLook look, Transform turretAt, GameObject actionCamera)
        {
            var go = SceneKit.UI("HUD Control", null, typeof(Canvas), typeof(AudioSource), typeof(HUDControl), typeof(LevelManger));
            var t = go.transform;
            var hud = go.GetComponent<HUDControl>();
            var lm = go.GetComponent<LevelManger>();
            go.GetComponent<AudioSource>().clip = SceneKit.Clip("mission_complete");
            hud.FPSPlayerComponnent = player;
            hud.weaponsComponent = weapons;
            hud.playerCamera = cam;
            hud.sniperCam = sniperCam;
            hud.turretLocation = turretAt;
            hud.film = SceneKit.UI("Film", t, typeof(Image));
            hud.MapHUD = SceneKit.UI("Map", t, typeof(Image));
            hud.audioVoiceNormal = SceneKit.UI("VoiceNormal", t, typeof(AudioSource)).GetComponent<AudioSource>();
            hud.audioVoiceRadio = SceneKit.UI("VoiceRadio", t, typeof(AudioSource)).GetComponent<AudioSource>();
            hud.noiseItercom = SceneKit.UI("Intercom", t, typeof(AudioSource)).GetComponent<AudioSource>();
            hud.noiseItercom.clip = SceneKit.Clip("radio_noise");
            hud.gogogSound = SceneKit.Clips("Go go go!", "Move out!");
            hud.headshotSound = SceneKit.Clips("Headshot!", "Boom, headshot!");
            hud.killSound = SceneKit.Clips("Got him!", "Target down!");
            hud.missionSound = SceneKit.Clips("Mission complete!", "Area secured!");
            hud.dangerSound = SceneKit.Clips("Zombies ahead!", "Watch out!");
            hud.multySounds = SceneKit.Clips("Multi kill!", "Triple kill!");

            // HUDOBJ, hidden during the intro: the health bar and number. The controls and items stay (HUDControl.Start
            // reads the grenade and special-ammo counts under them while HUDOBJ is hidden).
            var main = SceneKit.UI("HUD", t);
            hud.HUDOBJ = main;
            hud.HealthSlider = SceneKit.Slider("Health", main.transform, 0, 100, 100);
            hud.playerEnergy = SceneKit.Text("Energy", main.transform, "0");
            hud.grenadeText = SceneKit.Inactive(SceneKit.Text("GrenadeTimer", t).gameObject);
            hud.sniperzoomreticle = SceneKit.Inactive(SceneKit.UI("SniperReticle", t, typeof(Image)));
            hud.zoomslider = SceneKit.Slider("ZoomSlider", t, 5, 40, 20);
            hud.zoomslider.onValueChanged.AddListener(v => hud.ValueChangeCheck());
            hud.timerObject = SceneKit.Inactive(SceneKit.UI("Timer", t));
            SceneKit.Text("Time", hud.timerObject.transform);
            SceneKit.Slider("Bar", hud.timerObject.transform);

            // The default touch controls; the joystick layout is the other set LevelManger chooses between.
            var c = SceneKit.UI("Controls", t).transform;
            // The fire button is the one autofire hides (HUDControl.autofireButton).
            var fire = SceneKit.Button("Fire", c, "Fire");
            Tap(fire, hud, () => hud.Fire(true), () => hud.Fire(false));
            hud.autofireButton = fire.gameObject;
            Tap(SceneKit.Button("Reload", c, "Reload"), hud, () => hud.Reload(true), () => hud.Reload(false));
            SceneKit.Button("Zoom", c, "Zoom", hud.Zoom);
            SceneKit.Button("Pause", c, "II", hud.ShowPauseMenu);
            hud.specialAmmoPanel = SceneKit.Button("SpecialAmmo", t, "0", () => hud._SpecAmmoBB(true)).gameObject;
            var turret = SceneKit.Button("Turret", c, "Turret", hud.callTurret).gameObject;
            SceneKit.Button("Turn180", c, "180", look.turn180);
            SceneKit.Button("TurnLeft", c, "<", look.turnleft90);
            SceneKit.Button("TurnRight", c, ">", look.turnRight90);
            var primary = SceneKit.Button("Primary", c, "", lm.PrimaryWeapon);
            lm.primGO = primary.gameObject;
            lm.primary = primary.GetComponent<Image>();
            lm.PrimaryWeaponName = primary.GetComponentInChildren<Text>();
            var backup = SceneKit.Button("Secondary", c, "", lm.backupWeapon);
            lm.secundary = backup.GetComponent<Image>();
            lm.BackupWeaponName = backup.GetComponentInChildren<Text>();
            lm.defaultControls = c.gameObject;
            lm.joystickControls = SceneKit.Inactive(SceneKit.UI("JoystickControls", t));
            // The joystick layout: the sticks (the input's axes) walk and look; its buttons are the mission's others.
            var j = lm.joystickControls.transform;
            Tap(SceneKit.Button("Fire", j, "Fire"), hud, () => hud.Fire(true), () => hud.Fire(false));
            Tap(SceneKit.Button("Reload", j, "Reload"), hud, () => hud.Reload(true), () => hud.Reload(false));
            SceneKit.Button("Zoom", j, "Zoom", hud.Zoom);
            SceneKit.Button("Pause", j, "II", hud.ShowPauseMenu);
            SceneKit.Button("Primary", j, "Primary", lm.PrimaryWeapon);
            SceneKit.Button("Secondary", j, "Secondary", lm.backupWeapon);
            lm.actioncamera = actionCamera;
            lm.GamePrefsPrefab = Resources.Load("_GamePrefs") as GameObject;

            // The in-mission items: child n is item n (1-based), the slots' items are shown.
            var items = SceneKit.UI("Items", t);
            var inv = items.AddComponent<InventoryControl>();
            inv.inentory = items.transform;
            inv.SpecialAmmo = hud.specialAmmoPanel;
            inv.HealthButton = Item(items, "1Health", () => inv._corutinestring("_medicalBox"), out inv.Healthquantity, out inv.Healthcounter, out inv.Healthslider);
            Item(items, "2Armor", null, out _, out _, out _);
            inv.Adrenalin = Item(items, "3Adrenaline", () => inv._corutinestring("_adrenaline"), out inv.Adrenalinquantity, out inv.Adrenalincounter, out inv.AdrenalinSlider);
            var drone = Item(items, "4Drone", inv._dron, out inv.droneText, out _, out var ammo);
            inv.DronButton = drone.gameObject;
            inv.droneAmmoSlider = ammo.GetComponent<Slider>();
            ammo.SetActive(true);
            // A magazine a mission can empty, so the drone button comes back while drones remain.
            inv.DronPrefab = SceneKit.Prefab("Drone", () => { var d = SceneKit.Template("Drone", typeof(dronControl)); d.GetComponent<dronControl>().magazine = 20; return d; });
            hud.grenade = Item(items, "5Grenades", () => hud._corutinestring("_grenade"), out _, out _, out _).gameObject;
            Item(items, "6Mines", null, out _, out _, out _);
            Item(items, "7SpecialAmmo", null, out _, out _, out _);
            // Not the items: HUDControl.Start reads the grenade count under them.
            lm.disableforWorld4 = new[] { hud.MapHUD, turret };

            hud.killPrefab = SceneKit.Prefab("KillPopup", KillPopup);
            hud.HeadShootPrefab = SceneKit.Prefab("HeadshotPopup", () => Popup("HeadshotPopup", "Headshot!", 2f));
            hud.MultiKillPrefab = SceneKit.Prefab("MultiKillPopup", () => Popup("MultiKillPopup", "Multi kill!", 2f));
            hud.bloodSplat = SceneKit.Prefab("BloodSplat", () => Popup("BloodSplat", null, 1f));
            hud.dangerPrefab = SceneKit.Prefab("DangerPopup", DangerPopup);
            hud.FadeIN = SceneKit.Prefab("FadeIn", () => Popup("FadeIn", null, 1f));
            hud.FadeOUT = SceneKit.Prefab("FadeOut", () => Popup("FadeOut", null, 1.5f));
            hud.StartPause = SceneKit.Prefab("StartPause", () => Popup("StartPause", "Get ready", 2f));
            hud.MissionSuccsesPrefab = SceneKit.Prefab("MissionComplete", () => Panel("MissionComplete", "You Win"));
            hud.MissionFailedPrefab = SceneKit.Prefab("MissionFailed", () => Panel("MissionFailed", "Mission failed"));
            hud.Tutorial1 = SceneKit.Prefab("Tutorial1", () => Tutorial("Tutorial1", "ThrowGrenade", t1 => t1.ThrowGrenade));
            hud.HealthTut = SceneKit.Prefab("HealthTutorial", () => Tutorial("HealthTutorial", "UseHealth", t1 => t1.useHealth));
            hud.PauseMenu = SceneKit.Prefab("PauseMenu", PauseMenu);
            hud.WatterPrefab = SceneKit.Prefab("Water", () => SceneKit.Template("Water", typeof(ParticleSystem)));
            hud.TurretPrefab = SceneKit.Prefab("mec_Mortimer", Turret);
        }

        /// A tap on a press-and-hold control: down now, up a frame later (the pointer's down and up events).
        static void Tap(Button b, MonoBehaviour runner, UnityAction down, UnityAction up) =>
            b.onClick.AddListener(() => { down(); runner.StartCoroutine(Release(up)); });

        static IEnumerator Release(UnityAction up)
        {
            yield return null;
            up();
        }

        /// An item button: its count, a timer shown while the item works, and a grace bar before its next use.
        static Button Item(GameObject items, string name, UnityAction use, out Text count, out GameObject timer, out GameObject bar)
        {
            var b = SceneKit.Button(name, items.transform, null, use);
            count = SceneKit.Text("Count", b.transform, "0");
            timer = SceneKit.Inactive(SceneKit.Text("Timer", b.transform).gameObject);
            bar = SceneKit.Inactive(SceneKit.Slider("Bar", b.transform).gameObject);
            return b;
        }

        /// A popup that removes itself after its time (real time, so bullet time does not hold it).
        static GameObject Popup(string name, string text, float seconds)
        {
            var go = Panel(name, text);
            var timer = go.AddComponent<TimerDisable>();
            timer.disableDestroy = true;
            timer.timeToDisable = seconds;
            return go;
        }

        static GameObject Panel(string name, string text)
        {
            var go = SceneKit.Template(name, typeof(RectTransform), typeof(Image));
            if (text != null) SceneKit.Text("Text", go.transform, text);
            return go;
        }

        /// The kill popup: its clip's end event (disablePref) takes it off the multi-kill count and removes it.
        static GameObject KillPopup()
        {
            var go = Panel("KillPopup", "");
            go.AddComponent<Animation>();
            go.AddComponent<killPref>().textk = go.GetComponentInChildren<Text>();
            EngineHost.AddClip(go, "KillPopup", 2.5f, "disablePref");
            return go;
        }

        static GameObject DangerPopup()
        {
            var go = Popup("DangerPopup", "Danger", 2f);
            var blink = go.AddComponent<colorLerp>();
            blink.colors = new[] { Color.red, Color.clear };
            blink.duration = 0.5f;
            return go;
        }

        static GameObject Tutorial(string name, string button, Func<tutorial, UnityAction> handler)
        {
            var go = Panel(name, null);
            var tut = go.AddComponent<tutorial>();
            SceneKit.Button(button, go.transform, button, handler(tut));
            return go;
        }

        static GameObject PauseMenu()
        {
            var go = SceneKit.Template("PauseMenu", typeof(RectTransform), typeof(Canvas));
            SceneKit.Button("Resume", go.transform, "Resume", Resume);
            SceneKit.Button("Quit", go.transform, "Quit", Quit);
            return go;
        }

        static void Resume() => GameObject.Find("HUD Control").GetComponent<HUDControl>().HidePauseMenu();

        static void Quit() => GameObject.Find("HUD Control").GetComponent<LevelManger>().EndLevel();

        /// The turret ("mec_Mortimer"): its clone carries the marker that hudpanel keeps over it while it is off screen.
        static GameObject Turret()
        {
            var go = SceneKit.Template("mec_Mortimer");
            SceneKit.Obj("Mesh", go.transform, typeof(SkinnedMeshRenderer));
            var canvas = SceneKit.UI("MarkerCanvas", go.transform, typeof(Canvas));
            SceneKit.UI("Marker", canvas.transform, typeof(Image), typeof(hudpanel));
            return go;
        }
    }
}
