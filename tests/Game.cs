using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does, with a fixed seed and a temporary save folder, and drives it
/// with the host's own commands.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly string SaveDir;
    public readonly List<string> Log = new List<string>();

    public Game(int seed = 1, string saveDir = null, string scene = "Open")
    {
        SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = SaveDir;
        UnityEngine.Random.InitState(seed);
        Engine.LogHandler = Log.Add;
        World.Start(scene);
    }

    public Game Do(params string[] commands)
    {
        foreach (string c in commands) Commands.Execute(c);
        return this;
    }

    /// <summary>From the first scene to MainScene, through the tutorial when it shows.</summary>
    public Game ToMenu()
    {
        Do("wait 1", "click Canvas/GoButton", "wait 1");
        while (GameObject.Find("Canvas/GuidePanel(Clone)") != null) Do("key Space");
        return this;
    }

    public static GameManager GM => GameManager.instance;
    public static T Find<T>(string path) where T : class => Commands.Find(path).GetComponent<T>();
    public static ManagerFather Room => GameObject.Find("GameManager").GetComponent<ManagerFather>();
    public bool Logged(string text) => Log.Exists(l => l != null && l.Contains(text));

    public void Dispose()
    {
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
        Engine.LogHandler = Console.WriteLine;
    }
}
