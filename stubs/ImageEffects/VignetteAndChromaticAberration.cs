// Stand-in for the standard assets' camera image effects: the vignette effect (only its enabled state).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class VignetteAndChromaticAberration : MonoBehaviour {
	}
}
