using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes from the first one, replaying input lines, as the start command does.</summary>
public static class Play
{
    public static string NewData(bool tutorialPassed = false)
    {
        string dir = Path.Combine(Path.GetTempPath(), "rhythm-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (tutorialPassed) File.Create(Path.Combine(dir, "tutorialpassed.dat")).Close();
        return dir;
    }

    /// <summary>A fresh world on DATA; returns every output line.</summary>
    public static List<string> Run(string data, params string[] lines)
    {
        Engine.Reset();
        // A fresh start: the scripts' statics as a new process has them.
        GameStateHandler.state = GameStateHandler.State.resume;
        Application.persistentDataPath = data;
        Scenes.Register();
        var output = new List<string>();
        Engine.Output = output.Add;
        if (lines.Length > 0) Runner.Run(lines);
        return output;
    }

    /// <summary>A fresh world on DATA that begins with the named scene, as a load from another scene would, and has run its first frame.</summary>
    public static List<string> Scene(string data, string name)
    {
        var output = Run(data);
        Application.LoadLevel(name);
        Engine.Step();
        Engine.Step();
        return output;
    }

    /// <summary>Records saved through the game's own SaveDataController, as the results screen saves them.</summary>
    public static string Saved(params SaveDataModel[] records)
    {
        string data = NewData(tutorialPassed: true);
        Engine.Reset();
        Application.persistentDataPath = data;
        var controller = new GameObject("SaveData").AddComponent<SaveDataController>();
        foreach (SaveDataModel record in records) controller.Save(record);
        return data;
    }

    /// <summary>Steps frames until the unscaled clock reaches the time.</summary>
    public static void Until(float seconds)
    {
        while (Time.realtimeSinceStartup < seconds - 1e-4f) Engine.Step();
    }

    /// <summary>Clicks the button in the next frame, then runs that many seconds more.</summary>
    public static void Click(string name, float seconds)
    {
        Engine.Do(() => Engine.Click(name));
        Until(Time.realtimeSinceStartup + seconds);
    }

    public static GameObject Obj(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();

    /// <summary>The time at which the line ending with the text was printed.</summary>
    public static float At(List<string> output, string text)
    {
        string line = output.First(l => l.EndsWith(" " + text));
        return float.Parse(line.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
    }
}
