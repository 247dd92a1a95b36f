// Stand-in for the first-person controller asset: the input state the HUD buttons (and a pad or mouse) set and the weapons and look read.
using UnityEngine;

public class InputControl : MonoBehaviour {
	public bool fireHold;
	public bool reloadPress;
	public float lookX;
	public float lookY;
}
