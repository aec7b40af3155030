using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene at time 0, with its own persistentDataPath.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Engine.Reset();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>A GameObject built as a scene holds it: inactive while its fields are set, then activated.</summary>
    protected static T Build<T>(string name, params object[] fields) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        var component = Add<T>(gameObject, fields);
        gameObject.SetActive(true);
        return component;
    }

    protected static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) {
            Engine.SetField(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    /// <summary>The trigger messages that Unity sends when other's collider enters or leaves receiver's.</summary>
    protected static void Enter(Component receiver, Component other)
    {
        receiver.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    protected static void Exit(Component receiver, Component other)
    {
        receiver.gameObject.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
    }

    protected static void Run(float seconds)
    {
        for (float time = 0f; time < seconds - 1e-4f; time += 0.02f) {
            Engine.Tick(0.02f);
        }
    }

    protected static string Log(Action action)
    {
        var output = Console.Out;
        var error = Console.Error;
        var log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try {
            action();
        } finally {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }
}
