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
        Engine.AddScene("Main", BuildMain);
        Engine.AddScene("Loading", BuildLoading);
    }

    static void BuildMain()
    {
        Make("MainMenuManager").AddComponent<MainMenuManager>();
        var music = Sound(Make("Music"), "menu music");
        music.loop = true;
        var ui = Make("UIController").AddComponent<UIController>();
        var canvas = Make("Canvas").transform;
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
            int topic = i;
            AddButton(topics[i], ui.TopicsPanel, () => ui.SelectTopic(topic), () => ui.OpenNextPanelAndHideCurrentPanel(ui.TopicPanel));
        }

        ui.topicName = Label("TopicName", ui.TopicPanel, "");
        ui.TopicPicSpace = Picture("TopicPicSpace", ui.TopicPanel, "space");
        ui.TopicPicBody = Picture("TopicPicBody", ui.TopicPanel, "body");
        ui.TopicPicTechnology = Picture("TopicPicTechnology", ui.TopicPanel, "technology");
        for (int i = 0; i < 2; i++)
        {
            int stage = i;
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

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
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
        foreach (var call in calls) button.onClick.AddListener(call);
        go.AddComponent<ClickSound>().sound = new AudioClip { name = "click" };
        return go;
    }

    static AudioSource Sound(GameObject go, string clip, bool playOnAwake = true)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        source.playOnAwake = playOnAwake;
        return source;
    }
}
