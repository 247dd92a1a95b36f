/*
 * Drives the first-person camera every LateUpdate. It places the camera and its parent at a
 * smoothed copy of the player position, shifted by lean and by the dampOrigin offsets. It eases
 * this object's rotation back to rest and adds kick, bob, lean and strafe roll to the main
 * camera's local angles. It also runs a short landing dip and passes it to Ironsights. Start must
 * run first: it caches the player's components from playerObj and sets per-layer cull distances.
 */
using UnityEngine;

public class CameraKick : MonoBehaviour
{
	Transform myTransform;
	[HideInInspector]
	public GameObject gun;
	[HideInInspector]
	public GameObject playerObj;
	[HideInInspector]
	public GameObject weaponObj;
	FPSRigidBodyWalker FPSWalkerComponent;
	Ironsights IronsightsComponent;
	[HideInInspector]
	public FPSPlayer FPSPlayerComponent;
	Animation AnimationComponent;
	
	/// <summary>
	/// Kick rates written by other scripts and added each frame, scaled by deltaTime * 75. They are
	/// zeroed whenever this object's Animation is not playing, so they only take effect while a
	/// clip runs.
	/// </summary>
	[HideInInspector]
	public float CameraYawAmt;
	[HideInInspector]
	public float CameraPitchAmt;
	[HideInInspector]
	public float CameraRollAmt;
	[HideInInspector]
	public Vector3 bobAngles = new Vector3 (0, 0, 0);
	
	/// <summary>
	/// Rate used both for easing the local rotation back to identity and for lean and strafe roll.
	/// LateUpdate sets it to 32 during the first second after a level load and to 4 after that.
	/// </summary>
	float returnSpeed = 4;
	
	bool landState;
	float landStartTime;
	float landElapsedTime;
	float landValue;
	/// <summary>
	/// The landing dip lasts landTime seconds, and landValue moves by landAmt per second during it.
	/// </summary>
	float landTime = 0.35f;
	float landAmt = 20;
	float gunDown;
	/// <summary>
	/// Offsets added after smoothing: X along the player's right axis, Y along world up.
	/// </summary>
	[HideInInspector]
	public float dampOriginX;
	[HideInInspector]
	public float dampOriginY;
	
	Vector3 tempLerpPos;
	Vector3 dampVel;
	float camSmoothSpeed = 0.075f;
	float lerpSpeedAmt;
	Transform playerObjTransform;
	Transform mainCameraTransform;
	
	bool leanState;
	Vector3 targetPos;
	float strafeRollAmt;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		playerObjTransform = playerObj.transform;
		mainCameraTransform = Camera.main.transform;
		FPSWalkerComponent = playerObj.GetComponent<FPSRigidBodyWalker> ();
		IronsightsComponent = playerObj.GetComponent<Ironsights> ();
		FPSPlayerComponent = playerObj.GetComponent<FPSPlayer> ();
		AnimationComponent = GetComponent<Animation> ();
		setCulling ();

	}

	/// <summary>
	/// Turns on spherical layer culling and fills one distance per layer, 32 in all. Layers left at
	/// 0 fall back to the camera's far clip plane. The layers and distances differ between
	/// StandardMission and other game states.
	/// </summary>
	void setCulling() {
		Camera cam = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		cam.layerCullSpherical = true;
		float[] _distances = new float[32];
		if (GamePrefs._gameState == GamePrefs.GameState.StandardMission) {
			_distances[2] = 30;
			_distances[11] = 150;
			_distances[12] = 75;
			_distances[13] = 40;
			_distances[14] = 200;
			_distances[15] = 150;
			_distances[16] = 10;
			_distances[19] = 30;
		} else {
			_distances [11] = 200;
			_distances [12] = 200;
			_distances [13] = 225;
			_distances [14] = 200;
			_distances [15] = 200;
			_distances [16] = 200;
		}
		cam.layerCullDistances = _distances;
	}

	void LateUpdate ()
	{
		// Nothing runs while the game is paused or the frame time is zero, so the smoothing and
		// the landing timer hold still.
		if (Time.timeScale > 0 && Time.deltaTime > 0)
		{
			if (!AnimationComponent.isPlaying)
			{
				CameraPitchAmt = 0;
				CameraYawAmt = 0;
				CameraRollAmt = 0;
			}
			
			// && binds tighter than ||. When the player sits under its expected parent, the smooth
			// time moves toward 0.075; otherwise it moves toward 0.025 for a tighter follow. It
			// changes at 1 unit per second, so going from 0.025 to 0.075 takes 0.05 s.
			if (FPSPlayerComponent.removePrefabRoot && playerObj.transform.parent == null || !FPSPlayerComponent.removePrefabRoot && playerObj.transform.parent == FPSWalkerComponent.mainObj.transform)
			{
				lerpSpeedAmt = Mathf.MoveTowards (lerpSpeedAmt, camSmoothSpeed, Time.deltaTime);
			}
			else
			{
				lerpSpeedAmt = Mathf.MoveTowards (lerpSpeedAmt, 0.025f, Time.deltaTime);
			}
			
			targetPos = playerObjTransform.position + playerObjTransform.right * FPSWalkerComponent.leanPos;
			tempLerpPos = Vector3.SmoothDamp (tempLerpPos, targetPos, ref dampVel, lerpSpeedAmt, Mathf.Infinity, Time.deltaTime);
			
			Vector3 tempCamPos = tempLerpPos + playerObjTransform.right * dampOriginX + new Vector3 (0, dampOriginY, 0);
			
			// The parent is moved first and the camera is then set to the same world position, so
			// the camera ends with zero offset from its parent.
			mainCameraTransform.parent.transform.position = tempCamPos;
			mainCameraTransform.position = tempCamPos;
		
			if (Time.timeSinceLevelLoad < 1)
			{
				returnSpeed = 32;
			}
			else
			{
				returnSpeed = 4;
			}
			
			if (FPSWalkerComponent.sprintActive)
			{
				strafeRollAmt = IronsightsComponent.sprintStrafeRoll;
			}
			else
			{
				strafeRollAmt = IronsightsComponent.walkStrafeRoll;
			}
			
			// Each frame covers deltaTime * returnSpeed of the remaining rotation. At 60 fps with
			// returnSpeed 4, that is about 6.7%.
			myTransform.localRotation = Quaternion.Slerp (myTransform.localRotation, Quaternion.identity, Time.deltaTime * returnSpeed);
			
			// Starts from the camera's current angles, so kick amounts add up frame over frame.
			// Lean and strafe input (inputX times the sprint or walk roll) subtract from roll.
			Vector3 reboundAngles = new Vector3 (mainCameraTransform.localEulerAngles.x - bobAngles.x + CameraPitchAmt * Time.deltaTime * 75, 
			                                     mainCameraTransform.localEulerAngles.y + bobAngles.y + CameraYawAmt * Time.deltaTime * 75, 
			                                     mainCameraTransform.localEulerAngles.z - bobAngles.z + CameraRollAmt * Time.deltaTime * 75 - FPSWalkerComponent.leanAmt * 3 * Time.deltaTime * returnSpeed - FPSWalkerComponent.inputX * strafeRollAmt * Time.deltaTime * returnSpeed);
			mainCameraTransform.localEulerAngles = reboundAngles;
			
			landElapsedTime = Time.time - landStartTime;

			// The timer starts once, when the fall distance drops under 1.25 and the player is not
			// jumping. landState stays true while grounded, so the timer can only restart after
			// the player has been airborne for at least landTime.
			if (FPSWalkerComponent.fallingDistance < 1.25f && !FPSWalkerComponent.jumping)
			{
				if (!landState)
				{
					landStartTime = Time.time;
					landState = true;
				}
			}
			else if (landState && landElapsedTime >= landTime)
			{
				landState = false;
			}
			
			// In the first half of the 0.35 s window, landValue falls at 20 per second; in the
			// second half it rises back. At 60 fps it bottoms near -3.5 and then returns close to
			// 0. After the window it is forced to 0.
			if (landElapsedTime < landTime)
			{
				if (landElapsedTime > landTime / 2)
				{
					landValue += landAmt * Time.deltaTime;
				}
				else
				{
					landValue -= landAmt * Time.deltaTime;
				}
			}
			else
			{
				landValue = 0;
			}
			
			if (!FPSPlayerComponent.zoomed)
			{
				// When zoomed the dip is halved: -3.5 / 96 ≈ -0.036 unzoomed against ≈ -0.018
				// zoomed.
				gunDown = landValue / 96;
			}
			else
			{
				gunDown = landValue / 192;
			}
			
			IronsightsComponent.jumpAmt = gunDown;
		}
	}
	
}
