// Stand-in for the standard assets' camera image effects: colour grading by a look-up texture (keeps the texture, draws nothing).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class ColorCorrectionLookup : MonoBehaviour {
		public Texture2D lookupTexture;

		public void Convert (Texture2D temp2DTex, string path) {
			lookupTexture = temp2DTex;
		}
	}
}
