/*
 * Shows one texture, picked at random from the array, on imageBack at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class randomImage : MonoBehaviour
{
    public Texture[] textures;
    public RawImage imageBack;
	// Use this for initialization
	void Start () {

        int textureNumber = Random.Range(0, textures.Length);
        imageBack.texture = textures[textureNumber];
    }
	
	
}
