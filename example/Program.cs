/*
 * Drives the game's scripts from text commands typed or piped in. Start resets the engine,
 * registers the scenes that Scenes builds, queues Main and runs one frame so that Main is built,
 * woken and started. Main then hands each input line to Run. Run splits the line into words and
 * turns them into a button press, simulated touch input, a number of frames, or a printed tree of
 * the active objects. Most commands end by running at least one Engine.Frame, so the scripts react
 * before the next command. Run writes to the TextWriter it is given rather than to the console.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Opens Main, then reads commands, one a line, until quit or
/// the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Must come before the first Run: until Main is loaded, Engine.Objects is empty and every
        // click reports that nothing is on the screen.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // When commands come from a file or pipe, each one is echoed, so the transcript shows
            // it beside its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Run(line, Console.Out)) break;
        }
    }

    /// <summary>Registers the scenes and opens Main, as the engine does when the game starts.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Main");
        // LoadScene only marks Main as pending; this frame builds it and calls Start on its
        // components.
        Engine.Frame();
    }

    /// <summary>Carries out one command; false on quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // RemoveEmptyEntries turns a blank or all-space line into an empty array, so
            // FirstOrDefault gives null and the line is ignored.
            case null:
                break;
            case "quit":
                return false;
            case "click" when words.Length == 2:
                // Only active objects with that exact name count, and the first of them that has a
                // Button wins, so a same-named object without a Button is skipped.
                var named = Engine.Objects.Where(o => o.name == words[1] && o.activeInHierarchy).Select(o => o.GetComponent<Button>());
                Press(named.FirstOrDefault(b => b != null), words[1], output);
                break;
            case "key" when words.Length == 2 && words[1].Length == 1:
                // Lowercased, so "key A" finds the key whose GetChar is 'a'; that key's object
                // must be active.
                var letter = char.ToLower(words[1][0]);
                var key = Engine.Objects.Select(o => o.GetComponent<CustomKeyboardScript>()).FirstOrDefault(k => k != null && k.GetChar() == letter && k.gameObject.activeInHierarchy);
                Press(key?.GetComponent<Button>(), "key " + words[1], output);
                break;
            case "wait" when words.Length == 2:
                // Invariant culture, so "0.5" parses in any locale; a bad number throws out of
                // Run. Engine.Run rounds to whole frames: "wait 1" at 0.02 s is 50 frames.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "drag" when words.Length == 3:
                Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), output);
                break;
            case "release":
                // Ends a held finger; Input.Next clears it after this frame. With no finger down,
                // only a frame runs.
                if (Input.touchCount > 0) Input.SetTouch(TouchPhase.Ended, Input.GetTouch(0).position);
                Engine.Frame();
                break;
            case "show":
                output.WriteLine("[" + Engine.scene + "]");
                // Starts from root objects only; Show recurses into the children.
                foreach (var go in Engine.Objects.Where(o => o.transform.parent == null)) Show(go, "", output);
                break;
            default:
                output.WriteLine("commands: click NAME, key L, drag DX DY, release, wait S, show, quit");
                break;
        }
        return true;
    }

    /// <summary>Presses a button on the screen, then runs a frame.</summary>
    static void Press(Button button, string name, TextWriter output)
    {
        if (button == null)
        {
            output.WriteLine("no " + name + " on the screen");
            return;
        }
        // A disabled button is reported and not clicked, and no frame runs.
        if (!button.interactable)
        {
            output.WriteLine(name + " is locked");
            return;
        }
        button.onClick.Invoke();
        Engine.Frame();
    }

    /// <summary>
    /// Puts a finger on the character and moves it by DX, DY world units over ten frames, holding.
    /// </summary>
    static void Drag(float dx, float dy, TextWriter output)
    {
        var player = GameObject.Find("PlayerController");
        if (player == null)
        {
            output.WriteLine("no character on the screen");
            return;
        }
        var start = player.transform.position;
        // Twelve frames. At i = -1 the finger begins on the character, at i = 0 it stands still
        // there, and then it moves a tenth further each frame. For "drag -1 -2.4", frame i = 5
        // puts it at start + (-0.5, -1.2). It stays down, turned Stationary by Input.Next after
        // each frame, until "release".
        for (int i = -1; i <= 10; i++)
        {
            float part = System.Math.Max(i, 0) / 10f;
            // Needs an active camera tagged MainCamera, which only GamePlay builds; without one,
            // Camera.main is null and this throws.
            var finger = Camera.main.WorldToScreenPoint(new Vector3(start.x + dx * part, start.y + dy * part, 0));
            Input.SetTouch(i < 0 ? TouchPhase.Began : i == 0 ? TouchPhase.Stationary : TouchPhase.Moved, finger);
            Engine.Frame();
        }
    }

    /// <summary>Prints an active object and its active children, one a line.</summary>
    static void Show(GameObject go, string indent, TextWriter output)
    {
        // Returns before recursing, so nothing under an inactive object is printed.
        if (!go.activeSelf) return;
        var line = indent + go.name;
        var text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        var button = go.GetComponent<Button>();
        if (button != null) line += button.interactable ? " [button]" : " [locked]";
        var image = go.GetComponent<Image>();
        if (image != null) line += " image=" + image.sprite?.name + " " + image.color;
        var sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null) line += " sprite=" + sprite.sprite?.name;
        // Only objects with a 2D collider or a camera print a position, cast to Vector2, so z is
        // dropped.
        if (go.GetComponent<Collider2D>() != null || go.GetComponent<Camera>() != null) line += " at " + (Vector2)go.transform.position;
        var lineRenderer = go.GetComponent<LineRenderer>();
        if (lineRenderer?.positionCount > 0) line += " line " + (Vector2)lineRenderer.GetPosition(0) + " to " + (Vector2)lineRenderer.GetPosition(lineRenderer.positionCount - 1);
        // One entry per playing source; voices above 1 means stacked one-shots, e.g. " x3".
        foreach (var source in go.GetComponents<AudioSource>().Where(s => s.isPlaying)) line += " playing=" + source.clip?.name + (source.voices > 1 ? " x" + source.voices : "");
        output.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ", output);
    }
}
