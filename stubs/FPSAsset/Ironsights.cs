// Stand-in for the first-person controller asset: the weapon sway settings the camera reads and the jump dip it sets.
using UnityEngine;

public class Ironsights : MonoBehaviour {
	public float walkStrafeRoll = 1f;
	public float sprintStrafeRoll = 2f;
	public float jumpAmt;
}
