// Stand-in for the first-person controller asset: the impact effects of a hittable body part.
using UnityEngine;

public class Hit_Normal : MonoBehaviour {
	public GameObject ParticleHit;
	public GameObject ParticleFlow;
}
