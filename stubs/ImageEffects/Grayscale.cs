// Stand-in for the standard assets' camera image effects: the grey-scale effect (only its enabled state).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Grayscale : MonoBehaviour {
	}
}
