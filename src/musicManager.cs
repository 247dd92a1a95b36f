using UnityEngine;

/// <summary>
/// Plays the background music: ChangeMusic switches the source to that clip, or stops it for an
/// empty slot.
/// </summary>
public class musicManager : MonoBehaviour
{
    public static musicManager instance;

    public AudioClip[] music;
    public AudioSource source;

    void Awake()
    {
        instance = this;
    }

    public void ChangeMusic(int number)
    {
        AudioClip clip = music[number];
        if (source.clip == clip && source.isPlaying)
        {
            return;
        }
        source.clip = clip;
        if (clip)
        {
            source.Play();
        }
        else
        {
            source.Stop();
        }
    }
}
