using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Scene 0 "Menu" and "Level1" with their prefabs, built as the Unity editor saved them: fields wired,
/// buttons pointed at the scripts' methods. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    const float RoadWidth = 26.8f;
    const float RoadAngle = -14.5f;

    static GameObject Node(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, string art)
    {
        Image image = Node(name, parent).AddComponent<Image>();
        image.sprite = Art(art);
        return image;
    }

    static GameObject Click(string name, Transform parent, UnityAction action, string art = null)
    {
        GameObject go = art == null ? Node(name, parent) : Picture(name, parent, art).gameObject;
        go.AddComponent<Button>().onClick.AddListener(action);
        return go;
    }

    static Sprite Art(string name)
    {
        return name == null ? null : Resources.Load<Sprite>("art/" + name);
    }

    static void Camera(float y)
    {
        var cam = Node("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, y, -10);
        cam.AddComponent<Camera>();
    }

    public static void Menu()
    {
        MainMenu menu = null;
        UnityAction back = () => menu.BackButton();
        Energy energy = Node("Energy").AddComponent<Energy>();
        Node("MMusic").AddComponent<MMusic>();
        Camera(0);
        var background = Node("Background");
        background.AddComponent<SpriteRenderer>().sprite = Art("background");
        background.AddComponent<MSprite>();
        background.AddComponent<BackScript>();
        Node("PushNotifications").AddComponent<PushNotifications>();

        Transform canvas = Node("Canvas").transform;
        var init = Node("InitPanel", canvas);
        Text notify = Label("Notify", init.transform);
        GameObject confirm = Click("OK", init.transform, back);

        var main = Node("MainPanel", canvas);
        Click("Play", main.transform, () => menu.PlayButton());
        Click("Levels", main.transform, () => menu.LevelsButton());
        Click("Settings", main.transform, () => menu.SettingsButton());
        Click("Exit", main.transform, () => menu.ExitButton());
        FollowUs follow = Node("FollowUs", main.transform).AddComponent<FollowUs>();
        follow.gameObject.AddComponent<Button>().onClick.AddListener(follow.OnClick);

        var settings = Node("SettingsPanel", canvas);
        SoundSettings sound = settings.AddComponent<SoundSettings>();
        sound.musicVolume = Node("MusicVolume", settings.transform).AddComponent<Slider>();
        sound.soundVolume = Node("SoundVolume", settings.transform).AddComponent<Slider>();
        sound.musicVolume.onValueChanged.AddListener(v => sound.MusicSlider_OnUpdate());
        sound.soundVolume.onValueChanged.AddListener(v => sound.SoundSlider_OnUpdate());
        sound.soundOn = Click("SoundOn", settings.transform, sound.Sound, "sound_on");
        sound.soundOff = Click("SoundOff", settings.transform, sound.Sound, "sound_off");
        sound.musicOn = Click("MusicOn", settings.transform, sound.Music, "music_on");
        sound.musicOff = Click("MusicOff", settings.transform, sound.Music, "music_off");
        var rate = Node("Rate", settings.transform).AddComponent<RateButton>();
        rate.rateLabel = Label("RateLabel", rate.transform, "Rate us:");
        rate.stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            rate.stars[i] = Picture("Star" + (i + 1), rate.transform, "star_empty").gameObject;
            rate.stars[i].AddComponent<Button>();
        }
        rate.fill = Art("star_fill");
        rate.empty = Art("star_empty");
        Click("Back", settings.transform, back);

        var levelsPanel = Node("LevelsPanel", canvas);
        LevelsInfo levels = levelsPanel.AddComponent<LevelsInfo>();
        levels.levelsCount = 5;
        levels.onlyOneLvlsScene = true;
        levels.useStars = true;
        levels.container = Node("Grid", levelsPanel.transform);
        levels.buttonPrefab = LevelButton();
        Click("Back", levelsPanel.transform, back);

        var exit = Node("ExitPanel", canvas);
        Label("Question", exit.transform, "Exit the game?");
        Click("Yes", exit.transform, () => menu.ExitButton());
        Click("No", exit.transform, back);
        var loading = Node("LoadingPanel", canvas);
        Label("Message", loading.transform, "Loading...");
        loading.SetActive(false);
        var energyBar = Node("EnergyBar", canvas);
        energy.label = Label("EnergyLabel", energyBar.transform);

        menu = Node("MainMenu").AddComponent<MainMenu>();
        menu.initPanel = init;
        menu.mainPanel = main;
        menu.settingsPanel = settings;
        menu.levelsPanel = levelsPanel;
        menu.exitPanel = exit;
        menu.loadingPanel = loading;
        menu.hasLevels = menu.requireInternet = menu.useEnergy = true;
        menu.notify = notify;
        menu.confirmButton = confirm;
        menu.energyBar = energyBar;
    }

    static Level LevelButton()
    {
        GameObject button = Picture("LevelButton", null, "lock").gameObject;
        button.AddComponent<Button>();
        Level level = button.AddComponent<Level>();
        Label("Label", button.transform);
        level.stars = new Image[3];
        for (int i = 0; i < 3; i++)
            level.stars[i] = Picture("Star" + (i + 1), button.transform, "star_empty");
        level.unlockImage = Art("unlock");
        level.lockImage = Art("lock");
        level.empty = Art("star_empty");
        level.fill = Art("star_fill");
        Engine.Prefab(button);
        return level;
    }

    public static void Level()
    {
        GameMenu menu = null;
        LevelManagerScript manager = null;
        Camera(-12.9f);
        Node("SoundPlayer").AddComponent<SoundPlayer>();

        Transform canvas = Node("Canvas").transform;
        var game = Node("GamePanel", canvas);
        Text score = Label("Score", game.transform);
        var user = Node("UserPanel", canvas);
        Click("Pause", user.transform, () => menu.OnPause());
        var pause = Node("PausePanel", canvas);
        Label("Title", pause.transform, "Pause");
        Click("Back", pause.transform, () => menu.OnBack());
        Click("Restart", pause.transform, () => menu.OnRestart());
        Click("Menu", pause.transform, () => menu.OnMenu());
        var end = Node("EndPanel", canvas);
        Text final = Label("Final", end.transform);
        var stars = Node("Stars", end.transform);
        var scoreBox = Node("ScoreBox", end.transform);
        Label("Caption", scoreBox.transform, "Score");
        Text scores = Label("Scores", scoreBox.transform);
        Label("BestCaption", end.transform, "Best");
        Text top = Label("TopScore", end.transform);
        GameObject next = Click("Next", end.transform, () => menu.OnNextLevel());
        Click("Restart", end.transform, () => menu.OnRestart());
        Click("Menu", end.transform, () => menu.OnMenu());
        var characterPanel = Node("CharacterPanel", canvas);
        Image character = Picture("Character", characterPanel.transform, null);
        Click("Continue", characterPanel.transform, () => manager.DisableCharacterPanel());
        pause.SetActive(false);
        end.SetActive(false);
        characterPanel.SetActive(false);

        menu = Node("GameMenu").AddComponent<GameMenu>();
        menu.gamePanel = game;
        menu.pausePanel = pause;
        menu.endPanel = end;
        menu.userPanel = user;
        menu.finalLabel = final;
        menu.starsContainer = stars;
        menu.nextLevelButton = next;
        menu.stars = new[] { Picture("Star1", stars.transform, "star_empty"), Picture("Star2", stars.transform, "star_empty"), Picture("Star3", stars.transform, "star_empty") };
        menu.empty = Art("star_empty");
        menu.fill = Art("star_fill");
        menu.scoresLabel = scores;
        menu.topScoreLabel = top;

        manager = Node("LevelManager").AddComponent<LevelManagerScript>();
        manager.ScoreLabel = score;
        manager.CharacterPanel = characterPanel;
        manager.CharacterImage = character;

        Object car = Mover<CarScript>("Car", "Enemy", "car_left", 0.8f);
        Object log = Mover<LogScript>("Log", "Log", "log", 1.2f);
        Object train = Mover<CarScript>("Train", "Enemy", "train_left", 0.8f);
        GameObject tree = Node("Tree");
        tree.AddComponent<SpriteRenderer>().sprite = Art("tree");
        Engine.Prefab(tree);
        RoadManagerScript road = Node("RoadManager").AddComponent<RoadManagerScript>();
        road.PartPrefabs = new Object[] {
            Part(Row("sidewalk"), Row("sidewalk"), Row("sidewalk")),
            Part(Row("sidewalk"), Grass(tree), Row("sidewalk")),
            Part(Grass(tree), Traffic<SpawnerScript>("road", 2, car), Grass(tree)),
            Part(Grass(tree), River(log), Grass(tree)),
            Part(Grass(tree), Rail(train), Traffic<SpawnerScript>("road", 2, car), Grass(tree)),
        };

        Player();
    }

    static Object Mover<T>(string name, string tag, string art, float height) where T : RoadObjectScript
    {
        GameObject go = Node(name);
        go.tag = tag;
        go.transform.eulerAngles = new Vector3(0, 0, RoadAngle);//Drawn along the tilted road
        SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = Art(art);
        Trigger(go, new Vector2(sr.sprite.size.x, height), new Vector2(0, 0));
        go.AddComponent<T>();
        return Engine.Prefab(go);
    }

    static void Trigger(GameObject go, Vector2 size, Vector2 offset)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        box.offset = offset;
    }

    /// <summary>A row's art is drawn from its lower left corner, where the part lays it.</summary>
    static GameObject Row(string art)
    {
        GameObject row = Node(art);
        Sprite sprite = Art(art);
        sprite.pivot = new Vector2(0, 0);
        row.AddComponent<SpriteRenderer>().sprite = sprite;
        return row;
    }

    static GameObject Grass(GameObject tree)
    {
        GameObject row = Row("grass");
        row.AddComponent<TreeGeneratorScript>().TreePrefabs = new Object[] { tree };
        return row;
    }

    static GameObject Traffic<T>(string art, int tracks, Object prefab) where T : SpawnerScript
    {
        GameObject row = Row(art);
        T spawner = row.AddComponent<T>();
        spawner.TracksCount = tracks;
        spawner.RoadObjectPrefabs = new[] { prefab };
        return row;
    }

    static GameObject River(Object log)
    {
        GameObject row = Traffic<SpawnerScript>("water", 1, log);
        row.tag = "Water";
        Trigger(row, new Vector2(RoadWidth, 1), new Vector2(RoadWidth / 2, 0.5f));
        return row;
    }

    static GameObject Rail(Object train)
    {
        GameObject row = Traffic<RailRoadScript>("rail", 1, train);
        GameObject light = Node("Light", row.transform);
        light.transform.localPosition = new Vector3(RoadWidth / 2 - 2, 1);
        light.AddComponent<SpriteRenderer>().sprite = Art("light");
        row.GetComponent<RailRoadScript>().Light = light.AddComponent<TrafficLightScript>();
        return row;
    }

    /// <summary>A road part prefab: its rows laid out by RearangeObjects, as the editor does, under a
    /// trigger over the whole part.</summary>
    static Object Part(params GameObject[] rows)
    {
        GameObject part = Node("Part");
        foreach (GameObject row in rows)
            row.transform.SetParent(part.transform, false);
        RoadPartScript script = part.AddComponent<RoadPartScript>();
        script.RearangeObjects();
        Trigger(part, new Vector2(RoadWidth, script.Height), new Vector2(RoadWidth / 2, script.Height / 2));
        return Engine.Prefab(part);
    }

    static void Player()
    {
        GameObject player = Node("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(-0.2f, -12.9f, 1);
        Trigger(player, new Vector2(0.4f, 0.4f), new Vector2(0, 0));
        GameObject sprite = Node("Sprite", player.transform);
        sprite.AddComponent<SpriteRenderer>().sprite = Art("pers1");
        sprite.AddComponent<Animator>();
        CharacterScript character = player.AddComponent<CharacterScript>();
        character.JumpSound = Sound(player, "jump");
        character.SquashSound = Sound(player, "squash");
        character.WaterSound = Sound(player, "water");
        character.BirdSound = Sound(player, "bird");
        GameObject bird = Node("Bird");
        bird.AddComponent<SpriteRenderer>().sprite = Art("bird");
        bird.AddComponent<BirdScript>();
        character.BirdPrefab = Engine.Prefab(bird);
        GameObject splash = Node("Splash");
        splash.AddComponent<SpriteRenderer>().sprite = Art("splash");
        character.SplashPrefab = Engine.Prefab(splash);
    }

    static MSound Sound(GameObject player, string clip)
    {
        MSound sound = player.AddComponent<MSound>();
        sound.clip = Resources.Load<AudioClip>("sounds/" + clip);
        return sound;
    }
}
