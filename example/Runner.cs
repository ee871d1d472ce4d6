using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads scenes by name or by LoadLevel index, runs 1/60 s frames and the commands
/// wait, tap, key and click, and reports what each command printed and changed on screen.
/// </summary>
public class Runner
{
    public static readonly string[] SceneNames = { "intro", "town", "jump", "home", "amincam", "androidcom", "javacall", "selfnumber", "raycast", "boxrot" };
    const float FrameStep = 1 / 60f;

    public string SceneName { get; private set; }
    public Scene Scene { get; private set; }
    readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();
    readonly Dictionary<string, bool> windows = new Dictionary<string, bool>();

    /// <summary>A fresh start of the program: saved data lives in dataPath.</summary>
    public Runner(string dataPath, bool android = false)
    {
        Application.persistentDataPath = dataPath;
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Application.quitting = false;
        Application.levelToLoad = null;
        Time.timeScale = 1;
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        UnityEngine.Advertisements.Advertisement.ready = true;
    }

    public List<string> Open(string scene) => Capture(() => Load(scene));

    /// <summary>Runs a command; an exception a script throws is logged, as the engine's console does.</summary>
    public List<string> Do(string command) => Capture(() =>
    {
        try { Run(command.Trim()); }
        catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
    });

    List<string> Capture(Action action)
    {
        var before = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(before); }
        return log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).Concat(Changes()).ToList();
    }

    void Run(string command)
    {
        string[] words = command.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames && !Application.quitting; i++) Frame();
                break;
            case "tap":
                string[] tap = rest.Split(' ', 2);
                Scene.Tap(tap[0], tap.Length > 1 ? tap[1] : null);
                Engine.EndFrame();
                LoadAsked();
                break;
            case "key":
                Input.keyDown = Enum.Parse<KeyCode>(rest, true);
                Frame();
                Input.keyDown = null;
                break;
            case "click":
                string[] xy = rest.Split(' ');
                Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
                Input.mouseUp = true;
                Frame();
                Input.mouseUp = false;
                break;
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    void Frame()
    {
        Engine.Frame(FrameStep);
        LoadAsked();
    }

    void LoadAsked()
    {
        if (Application.levelToLoad is int index)
        {
            Application.levelToLoad = null;
            Load(SceneNames[index]);
        }
    }

    /// <summary>Builds the scene, activates it and runs its first frame.</summary>
    void Load(string scene)
    {
        SceneName = scene;
        Engine.Load(() => Scene = Scenes.Build(scene));
        texts.Clear();
        windows.Clear();
        Frame();
    }

    IEnumerable<string> Changes()
    {
        foreach (var text in Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null).ToList())
        {
            if (text.text == (texts.TryGetValue(text, out var was) ? was : "")) continue;
            texts[text] = text.text;
            yield return text.name + ": " + text.text.Replace("\n", "\\n");
        }
        foreach (var (name, shown) in Scene.Windows)
        {
            bool now = shown();
            if (windows.TryGetValue(name, out var was) && was == now) continue;
            windows[name] = now;
            yield return name + (now ? " shown" : " hidden");
        }
    }
}
