/*
 * Builds each scene's objects in code and wires their fields and button listeners. Register gives
 * the engine one builder per scene name. The engine runs a builder while loading that scene and
 * holds off waking until it returns, so the fields below are all set before any Awake. Helpers
 * Make, Label, Picture, AddButton and Sound create an object with its parent, position and active
 * state, and add a Text, Image, Button or AudioSource. Objects passed to Engine.Prefab leave the
 * scene and serve only as templates for the scripts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes Main, Loading and GamePlay in code, with the objects and wiring that their
/// scene files would hold. Sprites and clips are placeholders known by name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the strings given to SceneManager.LoadScene, or loading throws.
        // Adding a name twice replaces the first builder.
        Engine.AddScene("Main", BuildMain);
        Engine.AddScene("Loading", BuildLoading);
        Engine.AddScene("GamePlay", BuildGamePlay);
    }

    static void BuildMain()
    {
        Make("MainMenuManager").AddComponent<MainMenuManager>();
        // Sound leaves playOnAwake true, so the menu music starts as soon as Main wakes.
        var music = Sound(Make("Music"), "menu music");
        music.loop = true;
        var ui = Make("UIController").AddComponent<UIController>();
        var canvas = Make("Canvas").transform;
        // Only HomePanel starts active; the other three panels stay hidden until a button opens
        // them.
        ui.HomePanel = Make("HomePanel", canvas);
        ui.SettingPanel = Make("SettingPanel", canvas, false);
        ui.TopicsPanel = Make("TopicsPanel", canvas, false);
        ui.TopicPanel = Make("TopicPanel", canvas, false);

        AddButton("Play", ui.HomePanel, () => ui.OpenNextPanelAndHideCurrentPanel(ui.TopicsPanel));
        AddButton("Settings", ui.HomePanel, () => ui.OpenNextPanel(ui.SettingPanel));
        AddButton("MusicOff", ui.SettingPanel, () => ui.StopSound(music.gameObject));
        AddButton("MusicOn", ui.SettingPanel, () => ui.PlaySound(music.gameObject));
        AddButton("CloseSettings", ui.SettingPanel, () => ui.ClosePanel(ui.SettingPanel));
        string[] topics = { "Space", "Body", "Technology" };
        for (int i = 0; i < topics.Length; i++)
        {
            // A fresh copy per pass: the lambda captures topic. Capturing the shared loop variable
            // i would make every button pass 3.
            int topic = i;
            // Listeners run in the order given, so SelectTopic gets the index (0 Space, 1 Body, 2
            // Technology) before TopicPanel opens.
            AddButton(topics[i], ui.TopicsPanel, () => ui.SelectTopic(topic), () => ui.OpenNextPanelAndHideCurrentPanel(ui.TopicPanel));
        }

        ui.topicName = Label("TopicName", ui.TopicPanel, "");
        ui.TopicPicSpace = Picture("TopicPicSpace", ui.TopicPanel, "space");
        ui.TopicPicBody = Picture("TopicPicBody", ui.TopicPanel, "body");
        ui.TopicPicTechnology = Picture("TopicPicTechnology", ui.TopicPanel, "technology");
        for (int i = 0; i < 2; i++)
        {
            int stage = i;
            // Stage1 and Stage2 pass the indexes 0 and 1, copied as for the topics. Each button
            // gets a Number label and three gear images and joins ui.stageButton in that order.
            var stageButton = AddButton("Stage" + (i + 1), ui.TopicPanel, () => ui.SelectStage(stage)).AddComponent<StageButtonScript>();
            Label("Number", stageButton.gameObject, "");
            stageButton.gearList = new List<Image>();
            for (int g = 1; g <= 3; g++) stageButton.gearList.Add(Picture("Gear" + g, stageButton.gameObject, "gear").GetComponent<Image>());
            ui.stageButton.Add(stageButton);
        }
        AddButton("BackToTopics", ui.TopicPanel, () => ui.OpenNextPanelAndHideCurrentPanel(ui.TopicsPanel));
    }

    static void BuildLoading()
    {
        Make("LoadingScene").AddComponent<LoadingScene>();
        Label("LoadingText", Make("Canvas"), "LOADING...");
    }

    /// <summary>
    /// The round. The start platform stands at x 0 and the markers put the next platforms 6 to 9
    /// units apart, 0 to 1.5 units lower: a pull of about (-1, -2.4) reaches the next one.
    /// </summary>
    static void BuildGamePlay()
    {
        // The tag makes this Camera.main, which the touch and screen-point conversions in
        // Program's Drag rely on.
        var camera = Make("Main Camera", null, true, new Vector3(4, 1, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>().smoothTimeX = 0.3f;
        var backgrounds = new List<SpriteRenderer> { Make("Background1").AddComponent<SpriteRenderer>(), Make("Background2").AddComponent<SpriteRenderer>() };
        var music = Sound(Make("GameMusic"), "game music");
        music.loop = true;

        // The start platform stays at the origin. Its solid box spans y -0.25 to 0.25 and its top
        // trigger y 0.2 to 0.4, so the player begins just above both.
        var player = Make("PlayerController", null, true, new Vector3(0, 0.75f, 0));
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        var playerController = player.AddComponent<PlayerController>();
        // Both sounds have playOnAwake false, so they stay silent until played.
        playerController.pulling = Sound(player, "pulling", false);
        playerController.jump = Sound(player, "jump", false);

        var spawn = Make("SpawnPlatformController").AddComponent<SpawnPlatformController>();
        // Only StartPlatform stays in the scene. Platform1 (width 2.5) and Platform2 (width 3) are
        // prefabs, at indexes 1 and 2 of the list.
        spawn.listBoxPf = new List<GameObject> { Platform("StartPlatform", 3), Engine.Prefab(Platform("Platform1", 2.5f)), Engine.Prefab(Platform("Platform2", 3)) };
        // Empty objects found by tag. Their offsets (x 6 or 9, y 0 or -1.5) give the spacing the
        // summary gives.
        foreach (var (marker, x, y) in new[] { ("ButtonLeftTop", 6f, 0f), ("ButtonLeftBottom", 6f, -1.5f), ("ButtonRightTop", 9f, 0f) })
            Make(marker, null, true, new Vector3(x, y, 0)).tag = marker;

        var fall = Make("Fall", null, true, new Vector3(50, -10, 0));
        fall.tag = "Fall";
        // A trigger 400 by 4 around (50, -10), covering x -150 to 250 and y -12 to -8, well below
        // every platform.
        Collider(fall, new Vector2(400, 4), Vector2.zero, true);

        var line = Make("TrajectoryLine");
        line.AddComponent<LineRenderer>();
        line.AddComponent<DrawPredictLine>().projectile = playerController;

        var canvas = Make("Canvas");
        var timer = Label("Timer", canvas, "60");
        timer.gameObject.AddComponent<TimeAlertSoundCOntroller>().sound = new AudioClip { name = "alert" };
        var (green, yellow, red) = (Picture("TimeBoxGreen", canvas, "green"), Picture("TimeBoxYellow", canvas, "yellow"), Picture("TimeBoxRed", canvas, "red"));
        var item = Make("HintItem");
        Collider(item, new Vector2(1, 1), Vector2.zero, true);
        var items = item.AddComponent<Items>();
        items.time = timer;
        // The hint letter starts hidden; Items holds it and the timer label.
        items.alphabet = Label("HintLetter", canvas, "").gameObject;
        items.alphabet.SetActive(false);
        items.hintSount = Sound(item, "hint", false);
        // The hint item stays in the scene and is handed to the spawner.
        spawn.ItemLetter = item;

        var ui = Make("UIController").AddComponent<UIController>();
        // Pause and Resume are both wired to the same ui.Pause.
        AddButton("Pause", canvas, ui.Pause);
        ui.PausePanel = Make("PausePanel", canvas.transform);
        AddButton("Resume", ui.PausePanel, ui.Pause);
        AddButton("Home", ui.PausePanel, ui.BackToHome);

        // The panel starts inactive. Its looping music has playOnAwake true, so it only starts
        // once the panel is activated and woken.
        var hangmanPanel = Make("HangmanPanel", canvas.transform, false);
        Sound(hangmanPanel, "hangman music").loop = true;
        var box = Engine.Prefab(Picture("Box", canvas, "box"));
        Label("Char", box, "");
        box.AddComponent<BoxCharScript>();
        // AddButton gets no calls here. The key's only listener, added next, calls
        // CharacterClicked on the key's own script.
        var key = Engine.Prefab(AddButton("Key", canvas));
        key.GetComponent<Button>().onClick.AddListener(key.AddComponent<CustomKeyboardScript>().CharacterClicked);
        var hangman = Make("HangmanController").AddComponent<HangmanController>();
        hangman.boxPf = box.GetComponent<BoxCharScript>();
        hangman.btnPf = key.GetComponent<CustomKeyboardScript>();
        // 26 sprites, key_a to key_z, so index 0 is 'a'.
        for (char c = 'a'; c <= 'z'; c++) hangman.btnSprites.Add(new Sprite { name = "key_" + c });
        hangman.wrongSound = Sound(hangman.gameObject, "wrong", false);
        hangman.trueSound = Sound(hangman.gameObject, "right", false);
        hangman.hangmanText = Label("Category", hangmanPanel, "");
        hangman.panelWord = Make("WordPanel", hangmanPanel.transform).transform;
        hangman.panelWord.gameObject.AddComponent<StretchyGridLayoutGroup>();
        hangman.panelBtn = Make("Keyboard", hangmanPanel.transform).transform;
        hangman.panelBtn.gameObject.AddComponent<StretchyGridLayoutGroup>();
        for (int i = 1; i <= 5; i++) hangman.Lifes.Add(Picture("Life" + i, hangmanPanel, "life"));

        var game = Make("GameController").AddComponent<GameController>();
        game.timeText = timer;
        (game.TimeBoxGreen, game.TimeBoxYellow, game.TimeBoxRed) = (green, yellow, red);
        game.bgSprite = backgrounds;
        game.GamePlaySound = music;
        // The game and the player share one pulling AudioSource.
        game.pulling = playerController.pulling;
        game.panelHangman = hangmanPanel;
        // Win and lose panels start hidden; their Next and Restart buttons call UIController.
        game.panelWin = Make("WinPanel", canvas.transform, false);
        game.wordText = Label("Word", game.panelWin, "");
        for (int i = 1; i <= 3; i++) game.gearList.Add(Picture("Gear" + i, game.panelWin, "gear").GetComponent<Image>());
        AddButton("Next", game.panelWin, ui.NextStage);
        game.panelLose = Make("LosePanel", canvas.transform, false);
        game.wordTextLost = Label("Answer", game.panelLose, "");
        AddButton("Restart", game.panelLose, ui.Restart);
    }

    /// <summary>A platform: a solid box with a thin trigger on its top.</summary>
    static GameObject Platform(string name, float width)
    {
        var platform = Make(name);
        platform.tag = "Platform";
        platform.AddComponent<PlateFormScript>();
        // Solid box centred on the object. With width 3 it spans x -1.5 to 1.5 and y -0.25 to
        // 0.25.
        Collider(platform, new Vector2(width, 0.5f), Vector2.zero, false);
        // Trigger from y 0.2 to 0.4: it overlaps the top 0.05 of the solid box and stands 0.15
        // above it.
        Collider(platform, new Vector2(width, 0.2f), new Vector2(0, 0.3f), true);
        return platform;
    }

    static void Collider(GameObject go, Vector2 size, Vector2 offset, bool isTrigger)
    {
        var collider = go.AddComponent<BoxCollider2D>();
        (collider.size, collider.offset, collider.isTrigger) = (size, offset, isTrigger);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        // Active state is set last, after parent and position.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Make(name, parent.transform).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Picture(string name, GameObject parent, string sprite)
    {
        var go = Make(name, parent.transform);
        go.AddComponent<Image>().sprite = new Sprite { name = sprite };
        return go;
    }

    /// <summary>A button whose onClick calls the given methods in order, with its click sound.</summary>
    static GameObject AddButton(string name, GameObject parent, params UnityAction[] calls)
    {
        var go = Picture(name, parent, "button");
        var button = go.AddComponent<Button>();
        // Listeners are added, and later invoked, in the order passed.
        foreach (var call in calls) button.onClick.AddListener(call);
        go.AddComponent<ClickSound>().sound = new AudioClip { name = "click" };
        return go;
    }

    static AudioSource Sound(GameObject go, string clip, bool playOnAwake = true)
    {
        var source = go.AddComponent<AudioSource>();
        // A new clip known only by its name; playOnAwake false keeps the source quiet until a
        // script plays it.
        source.clip = new AudioClip { name = clip };
        source.playOnAwake = playOnAwake;
        return source;
    }
}
