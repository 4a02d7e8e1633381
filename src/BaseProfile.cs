/*
 * Keeps player settings and progress in Unity PlayerPrefs, one key per property. Each getter
 * writes and saves a default when its key is absent, so reading a property can write to disk: 1
 * for sound, music, both volumes, level and maxLevel, and 0 for rating, openedCharacter, maxScore,
 * score, gold and per-level stars. Each setter writes its value and saves at once. The class holds
 * no cached state, so separate instances see the same stored values.
 */
using UnityEngine;

public class BaseProfile {
    /// <summary>
    /// Plain field, not stored in PlayerPrefs, so every new instance starts at 20.
    /// </summary>
    public int maxLevels = 20;

    public bool isSound
    {
        set
        {
            // Booleans are stored as ints, and the getter treats only 1 as on.
            PlayerPrefs.SetInt("isSound", (value) ? 1 : 0);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("isSound"))
            {
                PlayerPrefs.SetInt("isSound", 1);
                save();
            }

            return PlayerPrefs.GetInt("isSound") == 1;
        }
    }

    public bool isMusic
    {
        set
        {
            PlayerPrefs.SetInt("isMusic", (value) ? 1 : 0);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("isMusic"))
            {
                PlayerPrefs.SetInt("isMusic", 1);
                save();
            }

            return PlayerPrefs.GetInt("isMusic") == 1;
        }
    }

    public float soundVolume {
        set
        {
            PlayerPrefs.SetFloat("soundVolume", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("soundVolume"))
            {
                PlayerPrefs.SetFloat("soundVolume", 1);
                save();
            }

            return PlayerPrefs.GetFloat("soundVolume");
        }
    }

    public float musicVolume {
        set
        {
            PlayerPrefs.SetFloat("musicVolume", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("musicVolume"))
            {
                PlayerPrefs.SetFloat("musicVolume", 1);
                save();
            }

            return PlayerPrefs.GetFloat("musicVolume");
        }
    }

    public int level
    {
        set
        {
            PlayerPrefs.SetInt("level", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("level"))
            {
                PlayerPrefs.SetInt("level", 1);
                save();
            }

            return PlayerPrefs.GetInt("level");
        }
    }

    public int rating
    {
        set
        {
            PlayerPrefs.SetInt("rating", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("rating"))
            {
                PlayerPrefs.SetInt("rating", 0);
                save();
            }

            return PlayerPrefs.GetInt("rating");
        }
    }

    public int openedCharacter
    {
        set
        {
            PlayerPrefs.SetInt("openedCharacter", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("openedCharacter"))
            {
                PlayerPrefs.SetInt("openedCharacter", 0);
                save();
            }

            return PlayerPrefs.GetInt("openedCharacter");
        }
    }

    public int maxScore
    {
        set
        {
            PlayerPrefs.SetInt("maxScore", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("maxScore"))
            {
                PlayerPrefs.SetInt("maxScore", 0);
                save();
            }

            return PlayerPrefs.GetInt("maxScore");
        }
    }

    public int score
    {
        set
        {
            PlayerPrefs.SetInt("score", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("score"))
            {
                PlayerPrefs.SetInt("score", 0);
                save();
            }

            return PlayerPrefs.GetInt("score");
        }
    }

    public int gold {
        set
        {
            PlayerPrefs.SetInt("gold", value);
            save();
        }

        get
        {
            if (!PlayerPrefs.HasKey("gold"))
            {
                PlayerPrefs.SetInt("gold", 0);
                save();
            }

            return PlayerPrefs.GetInt("gold");
        }
    }

    /// <summary>
    /// Stars for a level live under "level" plus the id, such as "level3", a separate key from the
    /// bare "level" used by the level property; a missing key is created as 0.
    /// </summary>
    public int getStars(int id){
        if (!PlayerPrefs.HasKey("level" + id))
        {
            PlayerPrefs.SetInt("level" + id, 0);
            save();
        }

        return PlayerPrefs.GetInt("level" + id);
    }

    public void setStars(int id, int value){
        // Only raises the stored stars: a missing key reads as the PlayerPrefs default of 0, and
        // with 3 stored, setting 2 is ignored while setting 4 replaces it.
        if (PlayerPrefs.GetInt("level" + id) < value)
        {
            PlayerPrefs.SetInt("level" + id, value);
            save();
        }
    }

    /// <summary>
    /// Stored under "maxLevel", and the stored number is one past the value last accepted by the
    /// setter.
    /// </summary>
    public int levels
    {
        set
        {
            // Stores value + 1 when the key is absent or value is at least the stored number; with
            // 3 stored, setting 3 stores 4 and setting 2 does nothing. The HasKey test comes
            // first, so on a fresh profile the getter's default of 1 is never written here.
            if (!PlayerPrefs.HasKey("maxLevel") || levels <= value)
            {
                Debug.Log("save");
                PlayerPrefs.SetInt("maxLevel", value + 1);
                save();
            }

        }

        get
        {
            if (!PlayerPrefs.HasKey("maxLevel"))
            {
                PlayerPrefs.SetInt("maxLevel", 1);
                save();
            }

            return PlayerPrefs.GetInt("maxLevel");
        }
    }

    /// <summary>
    /// Flushes PlayerPrefs to disk; every setter and every getter that writes a default calls it.
    /// </summary>
    public void save()
    {
        PlayerPrefs.Save();
    }
}
