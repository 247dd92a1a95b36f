/*
 * Keeps a static instance and plays clips through one of its object's AudioSources, moved to the
 * given position.
 */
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
		// A random source is reused, so a clip it was playing gets cut off.
		AudioSource source=audios[Random.Range(0,audios.Length)];
		source.clip=clip;
		source.transform.position=pos;
		source.spatialBlend=blend;
		source.volume=vol;
		source.pitch=pitch;
		source.Play();
		return source;
	}
}
