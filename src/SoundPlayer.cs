/*
 * Plays one-shot sound effects through a single AudioSource, reached through the static Instance,
 * scaling the volume by the global MSound.volume.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;

    AudioSource au;
    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () 
	{
        au = GetComponent<AudioSource>();
        au.playOnAwake = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    	
	}

    public void Play(AudioClip clip)
    {
        au.PlayOneShot(clip, MSound.volume);
    }
    public void Play(AudioClip clip, float volume)
    {
        // The given volume multiplies the global level, so 0.5 with MSound.volume at 0.8 plays at
        // 0.4.
        au.PlayOneShot(clip, volume * MSound.volume);
    }
    public void PlayAtPoint(AudioClip clip, Vector3 point)
    {
        // This overload plays at the clip's full volume with no MSound.volume scaling.
        AudioSource.PlayClipAtPoint(clip, point);
    }
    public void PlayAtPoint(AudioClip clip, float volume, Vector3 point)
    {
        AudioSource.PlayClipAtPoint(clip, point, volume * MSound.volume);
    }
}
