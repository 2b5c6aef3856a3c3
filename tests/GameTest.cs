using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in has one running scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the start program does: a fresh run, then typed commands.</summary>
public abstract class GameTest : IDisposable
{
    protected static void Start(string scene)
    {
        UnityEngine.Random.InitState(3);
        Program.Start(scene);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    protected static T Get<T>() => Engine.Objects.SelectMany(o => o.GetComponents<T>()).First();
    protected static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    protected static float Mixer(string parameter)
    {
        Scenes.Mixer.GetFloat(parameter, out float value);
        return value;
    }

    /// <summary>No script threw while the test ran.</summary>
    public void Dispose() => Assert.Empty(Engine.Errors);
}
