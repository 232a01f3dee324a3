using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global player loop, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on an empty engine with its own saved-choices file.</summary>
public abstract class EngineTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected EngineTest()
    {
        Host.Reset();
        Host.PrefsFile = prefs;
        MCM_GameManager.mapCamViewActive = false;
    }

    public virtual void Dispose()
    {
        File.Delete(prefs);
    }

    /// <summary>Registers a scene made by build and loads it, as the player does.</summary>
    protected static void LoadScene(Action build)
    {
        Host.RegisterScene("Test", build);
        Host.LoadScene("Test");
    }

    protected static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>Presses the keys for a frame, then releases them for the next.</summary>
    protected static void Key(params KeyCode[] keys)
    {
        Host.Press(keys);
        Host.RunFrame(0.02f);
        Host.Release(keys);
        Host.RunFrame(0.02f);
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but got " + actual);
    }
}

/// <summary>Starts the game as example/ does, with frames run as fast as they go.</summary>
public abstract class GameTest : EngineTest
{
    protected readonly StringWriter screen = new StringWriter();
    protected readonly Player player;

    protected GameTest()
    {
        player = new Player(screen, false);
        player.Start();
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) player.Execute(command);
    }

    /// <summary>Goes from the splash screen to the showroom.</summary>
    protected void OpenShowroom()
    {
        Run("wait 2.1", "click LoadLevelCarShowroom", "wait 0.3");
        Assert.Equal("CarShowroom", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
