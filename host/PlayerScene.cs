// Builds the Player scene (loaded over the level): the player, its camera and weapons, the music, and the HUD.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Host
{
    /// <summary>
    /// Builds only; Scenes.RegisterAll registers Build under the scene name "Player".
    /// </summary>
    public static class PlayerScene
    {
        public static void Build()
        {
            // The player root carries movement, input and sights; Body, DronTarget and
            // TurretLocation are its children, so their offsets are in its local space and they
            // move with it.
            var player = SceneKit.Obj("FPS Player", null, typeof(FPSPlayer), typeof(InputControl), typeof(PointWalker),
                typeof(FPSRigidBodyWalker), typeof(Ironsights));
            var fp = player.GetComponent<FPSPlayer>();
            // painFade is a template kept outside the scene for cloning, and painTexture is a 1x1
            // blank texture.
            fp.painFade = SceneKit.Template("PainFade", typeof(PainFade));
            fp.painTexture = new Texture2D(1, 1);
            var body = SceneKit.Obj("Body", player.transform, typeof(Animator), typeof(IKcontrol));
            SceneKit.Obj("DronTarget", player.transform).transform.localPosition = new Vector3(0, 4, -2);
            var turretAt = SceneKit.Obj("TurretLocation", player.transform).transform;
            turretAt.localPosition = new Vector3(0, 0, 3);

            // "FPS Camera" (the look) carries "Main Camera" (the view, its kick and effects), which carries the weapons.
            var rig = SceneKit.Obj("FPS Camera", null, typeof(SmoothMouseLook));
            // The rig is a root of its own, not a child of the player, at height 1.6, the same
            // value given to the kick as dampOriginY below.
            rig.transform.position = new Vector3(0, 1.6f, 0);
            var cam = SceneKit.Obj("Main Camera", rig.transform, typeof(Camera), typeof(CameraKick), typeof(Animation),
                typeof(ColorCorrectionLookup), typeof(Grayscale), typeof(FlareLayer), typeof(VignetteAndChromaticAberration));
            cam.tag = "MainCamera";
            // Both effects exist on the camera but start switched off.
            cam.GetComponent<Grayscale>().enabled = false;
            cam.GetComponent<VignetteAndChromaticAberration>().enabled = false;
            var kick = cam.GetComponent<CameraKick>();
            kick.playerObj = player;
            kick.dampOriginY = 1.6f;
            var look = rig.GetComponent<SmoothMouseLook>();
            look.FPScamera = cam;
            // Ember hangs from the rig, not from the camera.
            look.Ember = SceneKit.Obj("Ember", rig.transform, typeof(ParticleSystem));

            var weapons = SceneKit.Obj("FPS Weapons", cam.transform, typeof(PlayerWeapons)).GetComponent<PlayerWeapons>();
            // One slot per entry of GamePrefsPrefab.WeaponNames; index i is at once the
            // weaponNumber, the place in weaponOrder and the clip name, so with three names this
            // makes Weapon0 to Weapon2 with shot0 to shot2.
            weapons.weaponOrder = new GameObject[GamePrefsPrefab.WeaponNames.Length];
            for (int i = 0; i < weapons.weaponOrder.Length; i++)
            {
                var w = SceneKit.Obj("Weapon" + i, weapons.transform, typeof(WeaponBehavior));
                w.GetComponent<WeaponBehavior>().weaponNumber = i;
                // The damage the armory gives a weapon not upgraded (weaponSetup: 100 x 1.5^0), against the settings' zombies.
                w.GetComponent<WeaponBehavior>().damage = 100f;
                w.GetComponent<WeaponBehavior>().fireSnd = SceneKit.Clip("shot" + i);
                weapons.weaponOrder[i] = w;
            }
            var ik = body.GetComponent<IKcontrol>();
            ik.ikActive = true;
            (ik.rightHandObj = SceneKit.Obj("RightGrip", weapons.transform).transform).localPosition = new Vector3(0.2f, -0.2f, 0.4f);
            (ik.leftHandObj = SceneKit.Obj("LeftGrip", weapons.transform).transform).localPosition = new Vector3(-0.1f, -0.2f, 0.6f);
            // A second camera under the main one with a narrow 20 degree field of view.
            var sniperCam = SceneKit.Obj("SniperCam", cam.transform, typeof(Camera)).GetComponent<Camera>();
            sniperCam.fieldOfView = 20;
            // Made at the root and left inactive.
            var actionCamera = SceneKit.Inactive(SceneKit.Obj("ActionCamera", null, typeof(Camera)));

            var music = SceneKit.Obj("Music", null, typeof(AudioSource), typeof(musicManager)).GetComponent<musicManager>();
            music.source = music.GetComponent<AudioSource>();
            // The order of names sets the indices: 0 is music_silence and 5 is music_fail.
            music.music = SceneKit.Clips("music_silence", "music_menu", "music_mission", "music_action", "music_win", "music_fail");
            // One object with three AudioSource components, added as three separate sources.
            SceneKit.Obj("AudioPool", null, typeof(PlayAudioAtPos), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));

            // Must run last: the HUD takes the objects built above.
            HudBuilder.Build(player.GetComponent<FPSPlayer>(), weapons, cam.GetComponent<Camera>(), sniperCam, look, turretAt, actionCamera);
        }
    }
}
