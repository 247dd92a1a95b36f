// Stand-in for the first-person controller asset: the walker that moves the living player on the ground by the
// movement axes ("MoveHorizontal" sideways, "MoveVertical" ahead, along the view), and its movement state the camera reads.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {
	public GameObject mainObj;
	public float leanPos;
	public float leanAmt;
	public float inputX;
	public float fallingDistance;
	public bool jumping;
	public bool sprintActive;
	public float walkSpeed = 4f;

	void Update () {
		inputX = CnControls.CnInputManager.GetAxis ("MoveHorizontal");
		float inputY = CnControls.CnInputManager.GetAxis ("MoveVertical");
		FPSPlayer player = GetComponent<FPSPlayer> ();
		Camera cam = Camera.main;
		if (!cam || player && player.hitPoints <= 0f) return;
		Vector3 ahead = cam.transform.forward, side = cam.transform.right;
		ahead.y = side.y = 0f;
		transform.position += (ahead.normalized * inputY + side.normalized * inputX) * walkSpeed * Time.deltaTime;
	}
}
