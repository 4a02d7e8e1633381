using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part, as the phone's Unity player would. It registers the two scenes,
/// loads scene 0 and runs the frames between a person's commands, one a line on standard input.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    static bool started;

    public static void Start()
    {
        started = false;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.AddScene("Menu", Scenes.Menu);
        Engine.AddScene("Level1", Scenes.Level);
        Engine.LoadScene(0);
    }

    /// <summary>wait SECONDS · tap · tap X Y · key NAME · click NAME · slide NAME VALUE · offline · show</summary>
    public static void Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The scripts start in the first frame: a first command of the player's comes after it.
        if (!started && words[0] != "offline" && words[0] != "show")
        {
            Engine.Frame();
            started = true;
        }
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1]));
                return;
            case "tap":
                Engine.Tap(words.Length > 2 ? float.Parse(words[1]) : Screen.width / 2, words.Length > 2 ? float.Parse(words[2]) : Screen.height / 2);
                break;
            case "key":
                Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "click":
                Button button = Find<Button>(words[1]);
                if (button != null)
                    button.onClick.Invoke();
                break;
            case "slide":
                Slider slider = Find<Slider>(words[1]);
                if (slider != null)
                    slider.value = float.Parse(words[2]);
                break;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                return;
            case "show":
                Show(GameObject.Find("Canvas").transform, "");
                GameObject player = GameObject.Find("Player");
                Console.WriteLine((player ? "player at " + player.transform.position + ", " : "") + "camera at " + Camera.main.transform.position);
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Frame();
    }

    static T Find<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        T found = go ? go.GetComponent<T>() : null;
        if (found == null)
            Console.WriteLine("no active " + typeof(T).Name + " named " + name);
        return found;
    }

    /// <summary>Each active UI object with its text, sprite name or value, indented by hierarchy.</summary>
    static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Slider slider = go.GetComponent<Slider>();
        if (!go.activeSelf || (image != null && !image.enabled))
            return;
        string line = indent + go.name;
        if (text != null)
            line += " \"" + text.text + "\"";
        if (image != null && image.sprite != null)
            line += " [" + image.sprite.name + "]";
        if (slider != null)
            line += " = " + slider.value;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
