using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of example/ as the program does, in a fresh play session.</summary>
public static class Room
{
    public static readonly List<string> Log = new List<string>();

    static Room()
    {
        Scenes.Register();
        Host.Output = Log.Add;
    }

    public static void Load(int scene = 1, int seed = 1)
    {
        Host.Reset(typeof(HyperVisionCore).Assembly);
        Random.InitState(seed);
        Log.Clear();
        Program.Start(scene);
        Host.Frame(Program.FrameTime);
    }

    public static void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    public static GameObject Find(string name) => Program.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static int Count(string name) => Host.Objects.Count(g => g.name == name);
    public static bool Logged(string line) => Log.Any(l => l.Contains(line));

    /// <summary>Turns right n times from the computer: 1 the door, 2 the window, 3 the aquarium.</summary>
    public static void Face(int rightTurns)
    {
        for (int i = 0; i < rightTurns; i++) Run("mouse 1230 360", "wait 1.1", "mouse 640 360");
    }

    /// <summary>A viewer online who likes every tag given, to observe what reaches the stream.</summary>
    public static Viewer Watcher(params string[] likes)
    {
        var v = new Viewer { name = "Watcher", Nationality = new Country { Name = "Nowhere", Money = 1 }, Money = 0, Interest = 50,
                             Activities = likes.ToDictionary(t => t, t => .5f) };
        Get<ViewersContainer>("Online").Add(v);
        Host.Frame(Program.FrameTime);
        return v;
    }
}
