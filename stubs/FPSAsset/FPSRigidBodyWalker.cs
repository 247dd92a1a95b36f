// Stand-in for the first-person controller asset: the walker's movement state the camera reads.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {
	public GameObject mainObj;
	public float leanPos;
	public float leanAmt;
	public float inputX;
	public float fallingDistance;
	public bool jumping;
	public bool sprintActive;
}
