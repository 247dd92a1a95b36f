/*
 * Turns touch-stick and controller input into the first-person camera's look rotation, and at
 * start picks camera image effects from the game state and graphics quality. Awake disables the
 * component, so Start and Update only run once another script enables it. Each enable resets the
 * accumulated angles and takes the current camera yaw as the base rotation. Update adds input to
 * rotationX and rotationY, folds in recoil, clamps, and slerps the transform toward the base
 * rotation times yaw and pitch.
 */
using UnityEngine;

public class SmoothMouseLook : MonoBehaviour {
	public GameObject FPScamera;
	public float sensitivity = 0.010f;
	[HideInInspector]
	public float sensitivityAmt = 3f;
	public bool mouseUse;
	public static bool mouseUsetrue;
	InputControl InputComponent;
	GameObject playerObj;
	private float minimumX = -360f;
	private float maximumX = 360f;
	
	private float minimumY = -55f;
	private float maximumY = 20f;

	public float smoothSpeed  = 0.55f;
	public float rotationX;
	public float rotationY;
	public float inputY;
	
	private Quaternion originalRotation;
	private Transform myTransform;
	public float recoilX;
	public float recoilY;
	public bool dontClamp;
	public bool overRoll;
	public bool smooth;
	
	void Awake(){
		mouseUse=false;
		mouseUsetrue=mouseUse;
		GetComponent<SmoothMouseLook>().enabled = false;
	}
	private FPSPlayer FPSPlayerComponnent;
	public GameObject Ember;
	private bool first;
	void Start(){
		// GameObject.Find returns null when the named object is missing, and the GetComponent call
		// on it then throws.
		FPSPlayerComponnent=GameObject.Find("FPS Player").GetComponent<FPSPlayer>();
		sensitivity=0.051f;
		sensitivity=GamePrefs.Tsensitivity;
		// The final value is the saved preference times 50; the two assignments before it are
		// overwritten.
		sensitivity=sensitivity*50f;
		playerObj = Camera.main.transform.GetComponent<CameraKick>().playerObj;
		InputComponent = playerObj.GetComponent<InputControl>();

		if(GamePrefs._gameState==GamePrefs.GameState.world4){
			sensitivityAmt=sensitivityAmt*4f;
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionLookup>().enabled=false;
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled=true;
			Ember.SetActive(false);
		}else if(GameSettings.graphicsQ==3||GameSettings.graphicsQ==2||GameSettings.graphicsQ==1){
			int LUT = 2;
			if(GamePrefs.currentMission!=0){
				LUT=1;
				// Mission 0 keeps LUT 2; otherwise LUT starts at 1 and rises once per block of 11
				// missions, wrapping to 1 past the texture count. Mission 5 loops once and gives
				// LUT 2; mission 12 loops at 0 and 11 and gives LUT 3.
				for(int cumMission = 0; cumMission<GamePrefs.currentMission;cumMission+=11){
					LUT++;
					if(LUT>GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().text2d.Length){
						LUT=1;
					}
				}
			}
			Texture2D tempTexture = GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().text2d[(LUT-1)];
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionLookup>().Convert(tempTexture,string.Empty);
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionLookup>().enabled=true;
		}else{
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionLookup>().enabled=false;
		}
		// Lowest quality turns off grayscale, flares, colour grading and embers, overriding the
		// choices made above.
		if(GameSettings.graphicsQ<1){
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>().enabled=false;
			FPScamera.GetComponent<FlareLayer>().enabled=false;
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionLookup>().enabled=false;
				Ember.SetActive(false);
		}
		if(GameSettings.graphicsQ==2){
			FPScamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().enabled=true;
		}
	}
	
	void OnEnable (){
		myTransform = transform;
		originalRotation = myTransform.localRotation;
		// Only the camera's yaw is kept, so the look starts level whatever the pitch was.
		Vector3 camAngle = new Vector3(0, Camera.main.transform.eulerAngles.y,0);
		originalRotation.eulerAngles= camAngle;
		rotationX=0;
		rotationY=0;
		recoilY=0;
		recoilX=0;
		if(GamePrefs._gameState!=GamePrefs.GameState.world4){
		smoothSpeed= 0.4f;
			smooth=true;
			lookMultiplier=GamePrefs._gameState==GamePrefs.GameState.MainMenu ? 2 : 1;
		}else{
			smoothSpeed= 0.2f;
			overRoll=false;
			if(GamePrefs._gameState== GamePrefs.GameState.MainMenu){
				lookMultiplier=2;
			}else{
			lookMultiplier=1.2f;
			}
		}
	}
	// Update is called once per frame
	private float lookMultiplier=5;
	void Update () {
		if(Time.timeScale>0f&&Time.smoothDeltaTime>0f&&!Input.GetButton("Throw Object")){//if game is running, not paused, and not in placement mode
				if(FPSPlayerComponnent.zoomed){
					if(GamePrefs._gameState!=GamePrefs.GameState.world4){
						sensitivityAmt=GamePrefs.Tsensitivity*0.7f;
					}else{
						sensitivityAmt=GamePrefs.Tsensitivity*2;
					}
				
				}else{
					sensitivityAmt=GamePrefs.Tsensitivity*2;
				}
				rotationX+= CnControls.CnInputManager.GetAxis("Horizontal") * sensitivityAmt * Time.timeScale * lookMultiplier;
				rotationY+= CnControls.CnInputManager.GetAxis("Vertical") * sensitivityAmt * Time.timeScale;
				if(GameSettings._GameControlls==GameSettings.GameControlls.joystickPC){
						if(Time.timeScale==0){
							Cursor.lockState = CursorLockMode.None;
							Cursor.visible = (true);
						}else{
							Cursor.lockState = CursorLockMode.Locked;
							Cursor.visible = (false);
						}
					// Controller look is scaled further, by 10 horizontally and 7 vertically, on
					// top of the touch-stick input added above.
					rotationX+= InputComponent.lookX * sensitivityAmt * Time.timeScale * lookMultiplier * 10;
					rotationY+= InputComponent.lookY * sensitivityAmt * Time.timeScale * lookMultiplier * 7;
				}
		
				if(GamePrefs._gameState!=GamePrefs.GameState.world4){
					// When the room left below maximumY after this frame's look step is smaller
					// than the pending recoil, the recoil is merged into the base angle and
					// cleared, so it stops shifting the clamp range below.
					if(maximumY-InputComponent.lookY * sensitivityAmt * Time.timeScale<recoilY){
						rotationY+=recoilY;
						recoilY=0;
					}
					if(maximumX-InputComponent.lookX * sensitivityAmt * Time.timeScale<recoilX){
						rotationX+=recoilX;
						recoilX=0;
					}
					
					#region MyRegion
					rotationX = ClampAngle(rotationX,minimumX,maximumX);
					#endregion
						// Shifting the limits by recoilY keeps the final pitch inside
						// minimumY..maximumY: with recoilY 5, rotationY is held to -60..15, so the
						// sum stays in -55..20.
						rotationY = ClampAngle (rotationY, minimumY-recoilY, maximumY-recoilY);
				}
				inputY = rotationY+recoilY;
				
				Quaternion xQuaternion = Quaternion.AngleAxis (rotationX+recoilX, Vector3.up);
				Quaternion yQuaternion = Quaternion.AngleAxis (rotationY+recoilY, -Vector3.right);
		
				if(GamePrefs._gameState==GamePrefs.GameState.SniperMission){
					// At 60 fps and timeScale 1 the blend factor is 0.1 per frame; because
					// smoothDeltaTime is scaled, dividing by timeScale keeps it at 0.1 when
					// timeScale is 0.5, so slow motion does not slow the camera.
					myTransform.rotation = Quaternion.Slerp (myTransform.rotation, originalRotation*xQuaternion*yQuaternion,0.1f * Time.smoothDeltaTime* 60f /Time.timeScale);
				}
				if(GamePrefs._gameState==GamePrefs.GameState.world4){
					myTransform.rotation = Quaternion.Slerp (myTransform.rotation, originalRotation*xQuaternion*yQuaternion,0.025f * Time.smoothDeltaTime* 60f /Time.timeScale);
				}
				// States other than these four never write the transform here, so the accumulated
				// angles only take effect in them.
				if(GamePrefs._gameState==GamePrefs.GameState.MainMenu || GamePrefs._gameState==GamePrefs.GameState.TestWeapon){
					if(smooth){
					myTransform.rotation = Quaternion.Slerp (myTransform.rotation, originalRotation*xQuaternion*yQuaternion, smoothSpeed * Time.smoothDeltaTime* 60f /Time.timeScale);
					}else{
					// With smoothing off the factor is timeScale, which at 1 snaps straight to the
					// target.
					myTransform.rotation = Quaternion.Slerp (myTransform.rotation, originalRotation*xQuaternion*yQuaternion, Time.timeScale);
					}
				}
		}else{
			// While paused or while Throw Object is held, the PC controller scheme gets its cursor
			// back.
			if(GameSettings._GameControlls==GameSettings.GameControlls.joystickPC){
					Cursor.lockState = CursorLockMode.None;
					Cursor.visible = (true);
			}
		}
	}
	public static float ClampAngle (float angle, float min, float max) {
		// The remainder keeps the angle within -360..360 before clamping, so 370 becomes 10; since
		// rotationX uses limits -360..360, it wraps rather than stopping.
		angle = angle % 360;
				if ((angle >= -360F) && (angle <= 360F))
				{
						if (angle < -360F)
						{
								angle += 360F;
						}
						if (angle > 360F)
						{
								angle -= 360F;
						}			
				}
				return Mathf.Clamp(angle, min, max);
	}
	/// <summary>
	/// These turns only change the target yaw; Update then moves the camera toward it over later
	/// frames.
	/// </summary>
	public void turn180(){
		rotationX+=180;
	}
	public void turnleft90(){
		rotationX-=90;
	}
	public void turnRight90(){
		rotationX+=90;
	}
}
