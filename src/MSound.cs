using UnityEngine;

/// <summary>
/// A sound effect set in the inspector; play() sends it to SoundPlayer, which scales it by volume.
/// </summary>
public class MSound : MonoBehaviour {
    public static float volume = 1;

    public AudioClip clip;

    public void play()
    {
        SoundPlayer.Instance.Play(clip);
    }
}
