using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene with its save files in a temporary folder and drives it as the example does.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(log);
        Application.persistentDataPath = folder;
        Scene.Load();
    }

    public void Dispose()
    {
        Engine.Clear();
        Directory.Delete(folder, true);
    }

    protected static GameData Data => GameData.instance;

    protected static bool Showing(string name) => GameObject.Find(name) != null;

    protected static void Step(int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            Engine.Step();
        }
    }

    protected static void Click(string name)
    {
        GameObject button = GameObject.Find(name);
        button.SendMessage("OnMouseDown");
        button.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// ButtonPlay, then the transition's full second: the game screen shows.
    /// </summary>
    protected static void Play()
    {
        Click("ButtonPlay");
        Step(51);
    }

    /// <summary>
    /// At full lock the rider slows and the avalanche ends the run.
    /// </summary>
    protected static void RideUntilScoreScreen(float x = 700)
    {
        Input.Press(x);
        for (int i = 0; i < 5000 && !Showing("PuntuationMenu"); i++)
        {
            Step(1);
        }
        Step(1);
    }

    protected static void Ride(float x, int steps)
    {
        Input.Press(x);
        Step(steps);
    }
}
