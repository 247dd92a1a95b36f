/*
 * Shows a tinted full-screen overlay and fades it out: FadeIn paints the colour into the texture,
 * puts it in a GUITexture on painFadeObj at screen centre, and starts DoFade, which destroys this
 * object at the end.
 */
using UnityEngine;
using System.Collections;

public class PainFade : MonoBehaviour {
	
	[HideInInspector]
	public GameObject painFadeObj;
	
	public void FadeIn (Color color, Texture2D fadeTexture, float fadeLength)
	{
		fadeTexture.SetPixel (0, 0, color);
		fadeTexture.Apply ();
		
		painFadeObj.layer=14;
		painFadeObj.AddComponent<GUITexture>();
		painFadeObj.transform.position = new Vector3(.5f,.5f,1000);
		painFadeObj.GetComponent<GUITexture>().texture = fadeTexture;
		StartCoroutine(DoFade (fadeLength, true,color.a));
	
	}
	IEnumerator DoFade(float fadeLength, bool destroyTexture, float alpha)
	{
		Color tempColor = this.GetComponent<GUITexture>().color;
		tempColor.a=0;
		this.GetComponent<GUITexture>().color=tempColor;
		alpha = Mathf.Clamp01(alpha);
		float time =0;
		while(time < fadeLength){
			time += Time.deltaTime;
			// InverseLerp falls from 1 at time 0 to 0 at fadeLength; with fadeLength 2 and time
			// 0.5 the alpha is 0.75 of the starting alpha.
			tempColor.a = Mathf.InverseLerp (fadeLength, 0, time) * alpha;
			this.GetComponent<GUITexture>().color=tempColor;
			yield return null;
		
		}
		Destroy(this.gameObject);

	}
}
