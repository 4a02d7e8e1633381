// Stand-in for the device side of UnityEngine: Input, Screen, Application (platform, network,
// scenes, OpenURL and Quit print a line), PlayerPrefs kept in a file in the working folder,
// Resources loaded from the Resources folder beside the build, and audio that prints each sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Ended }
    public enum KeyCode { Escape, S, W }
    public enum RuntimePlatform { WindowsEditor, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// This gives the same answer as GetKey, true for as long as the key is in the set, while
        /// Unity gives true only in the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        internal static void Clear()
        {
            touches = new Touch[0];
            keys.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed numbers that can only be changed by assignment, unlike Unity, which
        /// reports the size of the actual window or device.
        /// </summary>
        public static int width = 1920, height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int levelCount { get { return Engine.SceneCount; } }
        public static string loadedLevelName { get { return Engine.SceneName; } }
        public static void LoadLevel(int index) { Engine.Load(index); }
        public static void LoadLevel(string name) { Engine.Load(name); }
        public static void OpenURL(string url) { Engine.Say("[url] " + url); }
        public static void Quit() { Engine.Say("[quit]"); }
    }

    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> data;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                    data = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return data;
            }
        }

        static string Get(string key) { string v; return Data.TryGetValue(key, out v) ? v : null; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value.ToString(); }
        public static void SetFloat(string key, float value) { Data[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Data[key] = value; }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() { System.IO.File.WriteAllLines(File, Data.Select(p => p.Key + "\t" + p.Value)); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class Sprite : Object
    {
        /// <summary>Size in world units, at 100 pixels a unit.</summary>
        public Vector2 size;
        /// <summary>Host: the pivot as a fraction of the size; the centre unless set.</summary>
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    /// <summary>Loads from the Resources folder beside the build: .txt as TextAsset, .png as Sprite,
    /// .wav as AudioClip; a missing asset gives null.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
            if (System.IO.File.Exists(file + ".txt"))
                asset = new TextAsset { name = name, text = System.IO.File.ReadAllText(file + ".txt") };
            else if (System.IO.File.Exists(file + ".wav"))
                asset = new AudioClip { name = name };
            else if (System.IO.File.Exists(file + ".png"))
            {
                byte[] png = System.IO.File.ReadAllBytes(file + ".png");
                Func<int, int> be = i => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3];
                // Width and height come from the PNG IHDR header, big-endian at bytes 16 and 20;
                // for example, a 256 by 128 image gives a size of 2.56 by 1.28 units.
                asset = new Sprite { name = name, size = new Vector2(be(16) / 100f, be(20) / 100f) };
            }
            loaded[path] = asset;
            return asset;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        private float _volume = 1;
        private bool _playing;

        /// <summary>A change while the clip plays is heard at once, and printed.</summary>
        public float volume
        {
            get { return _volume; }
            set
            {
                if (_playing && value != _volume)
                    Engine.Say("[sound] " + Name(clip) + " volume " + Engine.F(value));
                _volume = value;
            }
        }

        static string Name(AudioClip clip) { return clip == null ? "(none)" : clip.name; }

        public void Play()
        {
            _playing = true;
            Engine.Say("[sound] " + Name(clip) + " " + Engine.F(volume) + (loop ? " loop" : ""));
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Engine.Say("[sound] " + Name(clip) + " " + Engine.F(volume * volumeScale));
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Engine.Say("[sound] " + Name(clip) + " " + Engine.F(volume) + " at " + position);
        }
    }
}
