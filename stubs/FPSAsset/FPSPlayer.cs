// Stand-in for the first-person controller asset: player health (with its hurt flash), god mode, zoom and bullet time.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;
	public bool zoomed;
	public bool allowBulletTime = true;
	public bool bulletTimeActive;
	public float bulletTimeSpeed = 0.35f;
	public bool removePrefabRoot = true;
	public GameObject painFade;
	public Color painColor = new Color(1f, 0f, 0f, 0.5f);
	public Texture2D painTexture;
	bool godMode, dead, slowed;

	// The controller takes over the view: the camera's look starts disabled (SmoothMouseLook.Awake) until the player is in control.
	void Start () {
		Camera cam = Camera.main;
		SmoothMouseLook look = cam && cam.transform.parent ? cam.transform.parent.GetComponent<SmoothMouseLook> () : null;
		if (look) look.enabled = true;
	}

	public void goodeMode (bool on) {
		godMode = on;
	}

	// Called by the NPCs' attacks; the HUD refreshes its health display and ends the mission on death.
	public void ApplyDamage (float damage) {
		if (godMode || dead || damage <= 0f) return;
		hitPoints -= damage;
		HUDControl.UPDT = true;
		// The hurt flash: a PainFade screen overlay that fades out and removes itself.
		if (painFade) { GameObject f = Instantiate (painFade); f.GetComponent<PainFade> ().painFadeObj = f; f.GetComponent<PainFade> ().FadeIn (painColor, painTexture, 0.75f); }
		if (hitPoints <= 0f) {
			hitPoints = 0f;
			dead = true;
			HUDControl.missionFailed = true;
		}
	}

	void Update () {
		// A paused game (time scale 0) stays paused.
		if (Time.timeScale == 0f) return;
		bool slow = allowBulletTime && bulletTimeActive;
		if (slow) Time.timeScale = bulletTimeSpeed;
		else if (slowed) Time.timeScale = 1f;
		slowed = slow;
	}
}
