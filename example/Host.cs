// The host's part: it registers the scenes in build order, loads scene 0 and runs the scripts frame
// by frame on typed commands (see README). At the end of input, or when the game quits, it writes
// the prefs and stops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine from text commands. The constructor boots it and loads scene 0, Run passes
/// each line to Execute, and the input commands set held state, step frames, then clear that state
/// again.
/// </summary>
public class Host
{
    /// <summary>
    /// Keys, touched names and tilt last only for one command: Execute adds them, runs the frames,
    /// then removes them.
    /// </summary>
    readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
    readonly List<string> touched = new List<string>();
    Vector3 tilt;
    /// <summary>
    /// mousePressed stays true for a single frame, because Frames clears it right after handing it
    /// to SetInput.
    /// </summary>
    bool mouseHeld, mousePressed;
    Vector3 mousePosition;
    readonly TextWriter output;

    /// <summary>Set by a scene that watches its own screens; run after every frame and tap.</summary>
    public static Action AfterStep;

    public Host(TextWriter output, string prefsFile)
    {
        this.output = output;
        EngineHost.Boot(output, prefsFile, 1, typeof(UIManager).Assembly);
        // The static hook is cleared before any scene loads, so a hook left by an earlier Host
        // does not carry over.
        AfterStep = null;
        EngineHost.SetBundleIdentifier("com.example.trafficdriving");
        Device("editor");
        // Scene indexes follow the order of registration: splash 0, menu 1, game 2, webview 3,
        // fire 4. Numeric load commands rely on this.
        EngineHost.AddScene("splash", Scenes.Splash);
        EngineHost.AddScene("menu", Scenes.Menu);
        EngineHost.AddScene("game", GameScene.Build);
        EngineHost.AddScene("webview", Scenes.WebView);
        EngineHost.AddScene("fire", Scenes.Fire);
        EngineHost.Load(0);
    }

    public bool Ended => EngineHost.QuitRequested;

    public void Run(TextReader input)
    {
        string line;
        while (!Ended && (line = input.ReadLine()) != null) Execute(line);
        EngineHost.Finish();
    }

    public void Execute(string line)
    {
        int hash = line.IndexOf('#');
        // Text after # is dropped and the rest is split on any whitespace, so a blank or
        // comment-only line does nothing. Arguments are read by position without a check, so too
        // few words throw.
        string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "frames": Frames(Int(w[1])); break;
            case "key":
                // For example, "key Space 3" holds Space for three frames and then releases it.
                KeyCode key = Enum.Parse<KeyCode>(w[1]);
                heldKeys.Add(key);
                Frames(Int(w[2]));
                heldKeys.Remove(key);
                break;
            case "touch":
                touched.Add(w[1]);
                Frames(Int(w[2]));
                touched.Remove(w[1]);
                break;
            case "tilt":
                tilt = new Vector3(Float(w[1]), 0, 0);
                Frames(Int(w[2]));
                tilt = Vector3.zero;
                break;
            case "device": Device(w[1]); break;
            case "tap": Tap(w[1], w[2]); break;
            case "drag": Drag(Float(w[1]), Float(w[2]), Float(w[3]), Float(w[4]), Int(w[5])); break;
            // A numeric argument is taken as an index; anything else is looked up as a scene name.
            case "load": EngineHost.Load(int.TryParse(w[1], out int i) ? i : EngineHost.SceneIndex(w[1])); break;
            case "where": Where(string.Join(" ", w, 1, w.Length - 1)); break;
            case "count": output.WriteLine($"count {w[1]} {EngineHost.Objects.Count(g => g.tag == w[1] && g.activeInHierarchy)}"); break;
            case "show": Show(); break;
            default: output.WriteLine("unknown command: " + line.Trim()); break;
        }
    }

    static int Int(string s) => int.Parse(s, CultureInfo.InvariantCulture);
    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    /// <summary>
    /// Up to two decimals with trailing zeros dropped: 3.14159 prints "3.14" and 2 prints "2".
    /// </summary>
    static string Num(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>editor: WindowsEditor, keyboard, no accelerometer; phone: Android, touches, accelerometer.</summary>
    static void Device(string kind)
    {
        if (kind == "phone") EngineHost.SetDevice(RuntimePlatform.Android, true, 1920, 1080);
        else EngineHost.SetDevice(RuntimePlatform.WindowsEditor, false, 1280, 720);
    }

    void Frames(int n)
    {
        for (int i = 0; i < n && !Ended; i++)
        {
            // Touch names are turned into screen points again on every frame, so a moving object
            // is followed, and names that find nothing are skipped.
            Vector2[] touches = touched.Select(Find).Where(g => g != null).Select(g => (Vector2)EngineHost.ScreenPoint(g)).ToArray();
            EngineHost.SetInput(heldKeys, touches, tilt, mouseHeld, mousePressed, mousePosition);
            mousePressed = false;
            EngineHost.Frame();
            AfterStep?.Invoke();
        }
    }

    void Drag(float x1, float y1, float x2, float y2, int n)
    {
        mouseHeld = mousePressed = true;
        // Runs n + 1 frames along the line. With x from 0 to 100 and n 4, the mouse visits 0, 25,
        // 50, 75, 100; n 0 gives one frame at the end point. A final frame then reports the
        // release.
        for (int i = 0; i <= n; i++)
        {
            float t = n == 0 ? 1f : (float)i / n;
            mousePosition = new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0);
            Frames(1);
        }
        mouseHeld = false;
        Frames(1);
    }

    static GameObject Find(string name) =>
        EngineHost.Objects.FirstOrDefault(g => g.name == name) ?? EngineHost.Objects.FirstOrDefault(g => g.tag == name);

    void Tap(string name, string method)
    {
        // Any stops at the first object named so whose Call returns true, so at most one call
        // succeeds.
        if (!EngineHost.Objects.Where(g => g.name == name).Any(g => EngineHost.Call(g, method)))
            output.WriteLine($"no {method} on {name}");
        AfterStep?.Invoke();
    }

    void Where(string name)
    {
        GameObject go = Find(name);
        if (go == null) { output.WriteLine($"where {name} none"); return; }
        Vector3 p = go.transform.position;
        output.WriteLine($"where {name} {Num(p.x)} {Num(p.y)} {Num(p.z)} {(go.activeInHierarchy ? "active" : "inactive")}");
    }

    void Show()
    {
        output.WriteLine($"scene {EngineHost.LoadedScene} {EngineHost.SceneName(EngineHost.LoadedScene)}");
        foreach (GameObject go in EngineHost.Objects.Where(g => g.activeInHierarchy))
        {
            foreach (UILabel l in go.GetComponents<UILabel>()) output.WriteLine($"label {go.name}: {l.text}");
            foreach (Text t in go.GetComponents<Text>()) output.WriteLine($"label {go.name}: {t.text}");
        }
        foreach (string drawn in EngineHost.Drawn) output.WriteLine("gui " + drawn);
        foreach (AudioSource a in EngineHost.Sounding)
            output.WriteLine($"audio {a.gameObject.name}: {a.clip.name} volume {Num(a.volume)}");
    }
}
