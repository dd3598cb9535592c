using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Drives the start program as a player would, and reads what the scripts set.</summary>
static class Play
{
    /// <summary>Starts the game afresh, with the progress that DataManager saves for each (topic, stage, gears).</summary>
    public static void Start(params (int topic, int stage, int gears)[] progress)
    {
        File.Delete("PlayerPrefs.json");
        DataManager.LoadSaveData();
        foreach (var (topic, stage, gears) in progress)
        {
            DataManager.SetCurTopic(topic);
            DataManager.SetCurStage(stage);
            DataManager.SaveData(gears);
        }
        Program.Start();
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands) Assert.True(Program.Run(command, TextWriter.Null));
    }

    public static string Output(string command)
    {
        var output = new StringWriter();
        Program.Run(command, output);
        return output.ToString();
    }

    /// <summary>The object of that name in the scene, active or not.</summary>
    public static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);

    public static bool Shown(string name) => Object(name).activeInHierarchy;

    public static string Text(string name) => Object(name).GetComponent<Text>().text;

    public static bool Open(string button) => Object(button).GetComponent<Button>().interactable;

    public static bool Playing(string name) => Object(name).GetComponents<AudioSource>().Any(s => s.isPlaying);
}
