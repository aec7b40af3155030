using System;
using System.IO;
using System.Linq;
using System.Threading;
using kcp2k;
using Mirror;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene at time 0, with its own persistentDataPath.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid().ToString("N"));
    /// <summary>What Debug.Log and Debug.LogError wrote.</summary>
    protected readonly StringWriter log = new StringWriter();
    private readonly TextWriter output = Console.Out;
    private readonly TextWriter error = Console.Error;

    protected SceneTest()
    {
        Console.SetOut(log);
        Console.SetError(log);
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Engine.Reset();
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(output);
        Console.SetError(error);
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

    protected static AudioManager Sounds(params string[] names)
    {
        return Build<AudioManager>("AudioManager", "sounds", names.Select(name => new AudioManager.Sound { name = name }).ToArray());
    }

    /// <summary>A door that slides up by 2 at a speed of 1, closed at first.</summary>
    protected static SimpleSlideDoor Door(string name)
    {
        var open = new GameObject(name + " open").transform;
        open.position = new Vector3(0f, 2f, 0f);
        var closed = new GameObject(name + " closed").transform;
        return Build<SimpleSlideDoor>(name, "openPosition", open, "closePosition", closed, "speed", 1f, "minMoveDistance", 0.05f);
    }

    /// <summary>The network manager with its transport and the player prefab, as the online scene holds them.</summary>
    protected static NetworkManagerExt NetworkManager(GameObject prefab = null)
    {
        if (prefab == null) {
            prefab = new GameObject("Player") { tag = "Player" };
            prefab.SetActive(false);
            prefab.AddComponent<NetworkIdentity>();
            prefab.AddComponent<PlayerUI>();
            prefab.AddComponent<Collider>();
        }
        var gameObject = new GameObject("NetworkManager");
        gameObject.SetActive(false);
        var transport = gameObject.AddComponent<KcpTransport>();
        var manager = Add<NetworkManagerExt>(gameObject, "_transport", transport, "playerPrefab", prefab);
        gameObject.SetActive(true);
        return manager;
    }

    /// <summary>Hosts and returns the local player.</summary>
    protected static PlayerUI Host()
    {
        NetworkManager().StartHost();
        return UnityEngine.Object.FindObjectOfType<PlayerUI>();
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

    /// <summary>Ticks with real time passing too, for answers from a local server.</summary>
    protected static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) {
            Engine.Tick(0.02f);
            Thread.Sleep(10);
        }
    }
}
