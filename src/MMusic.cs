using UnityEngine;

/// <summary>
/// The background music on the kept "MMusic" object: play() loops its clip at volume, and a change
/// of volume reaches the music that plays.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MMusic : MonoBehaviour {
    private static MMusic _instance;
    private static float _volume = 1;

    public static float volume
    {
        get { return _volume; }
        set
        {
            _volume = value;
            if (_instance)
                _instance.audio.volume = value;
        }
    }

    void Awake()
    {
        // A scene loaded again brings its own copy; the kept one plays on.
        if (_instance)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void play()
    {
        audio.loop = true;
        audio.volume = volume;
        audio.Play();
    }
}
