// Stand-in for Unity's engine services (Application, PlayerPrefs, scenes, Screen, QualitySettings,
// Cursor, Debug), its attributes and events, and the plain components the scripts touch
// (Collider, Rigidbody, Animator, Light, audio). Nothing is rendered, simulated or played aloud.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        public static event Action quitting;

        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "GamesGraphicsMedia");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Quit here only raises quitting and the process keeps running, whereas a Unity player
        /// build closes the application.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    /// <summary>Kept in a file in persistentDataPath, written at each Set.</summary>
    public static class PlayerPrefs
    {
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        private static void Set(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs));
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out var value) ? value : "";
        /// <summary>
        /// Every type shares one string store here, so GetInt parses a key written with SetString
        /// and GetString returns the digits of a key written with SetInt; Unity keeps types apart
        /// and gives the default for a key of another type.
        /// </summary>
        public static int GetInt(string key) => int.TryParse(GetString(key), out var value) ? value : 0;
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
    }

    /// <summary>A fixed list stands in for the display's modes: one entry a refresh rate, so sizes repeat.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions => new[] {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 2560, height = 1440 },
        };

        public static Resolution currentResolution { get; private set; } = new Resolution { width = 1920, height = 1080 };
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        private static int level = 2;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Draws nothing: there is no editor view.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public static int StringToHash(string name) => name.Aggregate(17, (hash, c) => hash * 31 + c);
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => floats.TryGetValue(StringToHash(name), out var value) ? value : 0f;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing is played, so isPlaying stays true until Stop is called, whereas Unity clears it
        /// when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad }

    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) => calls.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        public string name => buildIndex < Engine.sceneNames.Length ? Engine.sceneNames[buildIndex] : "";
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static Scene activeScene = new Scene(0);

        public static event Events.UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>Destroys what DontDestroyOnLoad did not keep; the host builds the new scene's objects.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // The destroying, the scene switch and activeSceneChanged all happen within this call,
            // whereas Unity completes LoadScene in the next frame.
            foreach (var gameObject in Engine.objects.Where(o => !o.keptOnLoad).ToArray()) {
                Object.Destroy(gameObject);
            }
            var oldScene = activeScene;
            activeScene = new Scene(sceneBuildIndex);
            activeSceneChanged?.Invoke(oldScene, activeScene);
        }
    }
}
