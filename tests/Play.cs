using System;
using System.Collections.Generic;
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

    /// <summary>Starts afresh and opens a stage of a topic (as named by its button) through the loading screen.</summary>
    public static void Round(string topic, int stage, params (int, int, int)[] progress)
    {
        Start(progress);
        Do("click Play", "click " + topic, "click Stage" + stage, "wait 3.1");
        Assert.Equal("GamePlay", Engine.scene);
    }

    public static GameObject Player => Object("PlayerController");

    public static List<GameObject> Platforms => Object("SpawnPlatformController").GetComponent<SpawnPlatformController>().tempListBoxPf;

    /// <summary>Puts the character at rest on top of a platform and runs a few frames.</summary>
    public static void StandOn(GameObject platform)
    {
        Player.transform.position = platform.transform.position + new Vector3(0, 0.75f, 0);
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Do("wait 0.1");
    }

    /// <summary>Stands on each platform in turn, then long enough on the last to open the hangman.</summary>
    public static void ToHangman()
    {
        foreach (var platform in Platforms.Skip(1)) StandOn(platform);
        Do("wait 1.2");
        Assert.True(Shown("HangmanPanel"));
    }

    /// <summary>The letters of the word that are still hidden, each once.</summary>
    public static string Hidden => string.Concat(HangmanController.Instance.GetWord().Distinct().Where(c => c != HangmanController.Instance.specialChar));

    /// <summary>Presses the keys of the hidden letters and misses the given number of times first.</summary>
    public static void Solve(int misses = 0)
    {
        Do("abcdefghijklmnopqrstuvwxyz".Where(c => !HangmanController.Instance.GetWord().Contains(c)).Take(misses).Select(c => "key " + c).ToArray());
        Do(Hidden.Select(c => "key " + c).ToArray());
    }

    /// <summary>The drag command whose pull lands the character on the platform.</summary>
    public static string Aim(GameObject platform)
    {
        var from = Player.transform.position;
        float dx = platform.transform.position.x - from.x, dy = platform.transform.position.y + 0.75f - from.y;
        for (float down = 1; ; down += 0.1f)
        {
            float up = 3 * down, flight = (up + MathF.Sqrt(up * up - 2 * 9.81f * dy)) / 9.81f, back = dx / (5 * flight);
            if (up * up / (2 * 9.81f) >= dy + 1 && back * back + down * down >= 6.3f)
                return FormattableString.Invariant($"drag {-back} {-down}");
        }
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
