// Runs the example's host in-process on typed commands and keeps what it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game
{
    readonly StringWriter output = new StringWriter();
    int read;
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    public Host Host { get; private set; }

    public Game(params string[] prefs)
    {
        File.WriteAllLines(Prefs, prefs);
        Host = new Host(output, Prefs);
    }

    /// <summary>Runs the commands and gives the lines they printed.</summary>
    public string[] Run(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
        string all = output.ToString();
        string[] lines = all.Substring(read).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
        read = all.Length;
        return lines;
    }

    /// <summary>The text of a label as `show` prints it.</summary>
    public string Label(string name) =>
        Run("show").Where(l => l.StartsWith("label " + name + ": ")).Select(l => l.Substring(name.Length + 8)).FirstOrDefault();

    /// <summary>The prefs as the run writes them to their file when it ends.</summary>
    public Dictionary<string, string> SavedPrefs()
    {
        UnityEngine.EngineHost.Finish();
        return File.ReadAllLines(Prefs).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => p[2]);
    }

    /// <summary>The scene's object of that name, else the first of that tag.</summary>
    public static UnityEngine.GameObject Obj(string name) =>
        UnityEngine.EngineHost.Objects.FirstOrDefault(o => o.name == name) ?? UnityEngine.EngineHost.Objects.FirstOrDefault(o => o.tag == name);

    /// <summary>A vehicle of the lanes' own prefabs, put on the road by the test.</summary>
    public static UnityEngine.GameObject Traffic(string prefab, string lane, float x, float z)
    {
        Lane3VehiclesController spawner = Obj("Lane3").GetComponent<Lane3VehiclesController>();
        var v = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(spawner.vehicles.First(p => p.name == prefab), new UnityEngine.Vector3(x, 0, z), UnityEngine.Quaternion.identity);
        v.transform.parent = Obj(lane).transform;
        return v;
    }

    public bool Active(string name) => Run("where " + name).Single().EndsWith(" active");

    public float[] Where(string name)
    {
        string[] w = Run("where " + name).Single().Split(' ');
        return w.Skip(w.Length - 4).Take(3).Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }
}
