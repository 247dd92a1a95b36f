using UnityEngine;

public class PlayAudioAtPos : MonoBehaviour {

	public static PlayAudioAtPos instance;
	AudioSource[] audios;
	// Use this for initialization
	void Awake () {
		instance=this;
		audios=GetComponents<AudioSource>();
	}

	public AudioSource PlayClipAt(AudioClip clip, Vector3 pos, float vol, float blend, float pitch){
		// Picks any pooled AudioSource at random; the integer Random.Range excludes the upper
		// bound.
		AudioSource A=audios[Random.Range(0,audios.Length)];
		A.clip=clip;
		A.transform.position=pos;
		A.spatialBlend=blend;
		A.volume=vol;
		A.pitch=pitch;
		A.Play();
		return A;
	}
}
