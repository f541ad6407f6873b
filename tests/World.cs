using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world and empty PlayerPrefs, with the example's scenes and the log captured.
public abstract class World
{
    /// <summary>
    /// Seconds per frame: Run(2.1f) is 105 frames.
    /// </summary>
    protected const float step = 0.02f;
    protected readonly StringWriter log = new StringWriter();

    protected World()
    {
        Engine.Reset();
        Scenes.Register();
        // print and Debug.Log output lands in log so tests can check it.
        System.Console.SetOut(log);
    }

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame(step);
    }

    protected static void Run(float seconds) => Engine.Frames((int)System.Math.Round(seconds / step), step);

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
}
