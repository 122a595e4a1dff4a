// The host: it does the engine's part for the game's scripts. It registers the prefabs and the
// four scenes, loads scene 0, then reads commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main feeds standard input to Command one line at a time; Start and Command are public, so
/// another caller can drive the same engine without the console.
/// </summary>
public static class GameHost
{
    public static void Main(string[] args)
    {
        bool editor = false;
        string data = "data";
        // Reads the flags: --editor sets Application.isEditor, and --data PATH picks the
        // persistent data folder (default "data"). A --data with nothing after it is ignored, and
        // so is any other argument.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--editor")
                editor = true;
            else if (args[i] == "--data" && i + 1 < args.Length)
                data = args[++i];
        }
        Engine.Out = Console.Out;
        Start(editor, data);
        string line;
        // Runs until standard input ends. Within this class the engine's clock moves only where
        // Command calls Engine.Run, that is on wait and on tap.
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>A fresh engine with the game's prefabs and scenes, and scene 0 loaded.</summary>
    public static void Start(bool editor, string dataFolder)
    {
        // The two Application fields and both registrations are set before Begin(0), which loads
        // scene 0 from what was registered.
        Engine.Reset();
        Application.isEditor = editor;
        Application.persistentDataPath = dataFolder;
        Prefabs.Register();
        Scenes.Register();
        Engine.Begin(0);
    }

    public static void Command(string line)
    {
        // Splits into at most two parts, the command and all the rest, so a name with spaces stays
        // whole: "tap Close Shop" gives "tap" and "Close Shop".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        float number;
        // Parsed with the invariant culture, so "0.5" reads the same on any locale. Command words
        // must match exactly, case included. A wait or steer without a number falls to the help
        // line below, like any unknown command.
        bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words[0])
        {
            case "wait" when isNumber:
                Engine.Run(number);
                break;
            case "tap":
                Tap(arg);
                break;
            case "steer" when isNumber:
                Steer(number);
                break;
            case "screen":
                foreach (string shown in Screen())
                    Engine.Print(shown);
                break;
            case "background":
                // The pair imitates the app going to the background and coming back:
                // OnApplicationPause is sent with true, then with false.
                Engine.SendToAll("OnApplicationPause", true);
                break;
            case "foreground":
                Engine.SendToAll("OnApplicationPause", false);
                break;
            default:
                Engine.Print("[host] commands: wait S, tap NAME, steer V, screen, background, foreground");
                break;
        }
    }

    /// <summary>
    /// Invokes the onClick of the active, interactable button of that name, then runs two frames.
    /// A scene it opens loads only after the scene's fade out, 2 s later.
    /// </summary>
    public static void Tap(string name)
    {
        // off remembers an active button of that name that is not interactable, so the message can
        // tell a disabled button from one that is absent or hidden. Only the first usable match,
        // in Engine.Objects order, is pressed.
        Button off = null;
        foreach (GameObject g in Engine.Objects)
        {
            Button button = g.name == name && g.activeInHierarchy ? g.GetComponent<Button>() : null;
            if (button != null && button.interactable)
            {
                button.onClick.Invoke();
                Engine.Run(2 * Engine.FrameTime);
                return;
            }
            off = button ?? off;
        }
        Engine.Print(off != null ? "[host] " + name + " is off" : "[host] no button " + name);
    }

    public static void Steer(float value)
    {
        // Only the Game scene names an object "Slider"; elsewhere this prints the message.
        GameObject g = GameObject.Find("Slider");
        if (g == null)
            Engine.Print("[host] no slider here");
        else
            g.GetComponent<Slider>().value = value;
    }

    public static List<string> Screen()
    {
        // The scene line comes first, e.g. "scene 3 Game". A first pass then lists active texts,
        // buttons and sliders, and a second pass lists the active sprites with their positions,
        // each pass in Engine.Objects order.
        Scene scene = SceneManager.GetActiveScene();
        List<string> lines = new List<string> { "scene " + scene.buildIndex + " " + scene.name };
        foreach (GameObject g in Engine.Objects)
        {
            if (!g.activeInHierarchy)
                continue;
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            Slider slider = g.GetComponent<Slider>();
            if (text != null)
                lines.Add(g.name + ": " + text.text.Replace("\n", "\\n"));
            if (button != null)
                lines.Add("[" + g.name + "]" + (button.interactable ? "" : " (off)"));
            if (slider != null)
                lines.Add(g.name + " = " + slider.value.ToString("0.###", CultureInfo.InvariantCulture));
        }
        foreach (GameObject g in Engine.Objects)
        {
            SpriteRenderer drawn = g.activeInHierarchy ? g.GetComponent<SpriteRenderer>() : null;
            if (drawn == null)
                continue;
            Vector3 at = g.transform.position;
            lines.Add(g.name + (drawn.sprite != null ? " (" + drawn.sprite.name + ")" : "") + " at "
                + at.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + at.y.ToString("0.0", CultureInfo.InvariantCulture));
        }
        return lines;
    }
}
