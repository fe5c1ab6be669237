// Stand-in for the Unity engine: Time, Input (Touch, TouchPhase, KeyCode), Debug, Application, PlayerPrefs, Resources, Camera, SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>Deterministic: each frame adds 1/60 s (times timeScale for the scaled clock).</summary>
    public static class Time
    {
        internal const double Step = 1.0 / 60;
        internal static double now, real;
        static int frames;
        public static float time => (float)now;
        public static float deltaTime => (float)(Step * timeScale);
        /// <summary>
        /// Unity reads the wall clock here; in this stub it grows by exactly 1/60 s per frame,
        /// whatever timeScale is.
        /// </summary>
        public static float realtimeSinceStartup => (float)real;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => frames;
        internal static void Advance() { now += Step * timeScale; real += Step; frames++; }
        internal static void Clear() { now = real = 0; frames = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public struct Touch
    {
        public int fingerId { get; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; }
    }

    /// <summary>What the host set for the frame (StandIn.Host.SetMouse/Tap/SetTouches); only the left button and KeyCode.Mouse0.</summary>
    public static class Input
    {
        internal static bool held, prevHeld, releaseNext;
        internal static Touch[] touchList = new Touch[0];
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !prevHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && prevHeld;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonDown(0);
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonUp(0);
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        internal static void EndFrame() { prevHeld = held; if (releaseNext) { held = false; releaseNext = false; } }
        internal static void Clear() { held = prevHeld = releaseNext = false; touchList = new Touch[0]; mousePosition = default; multiTouchEnabled = true; }
    }

    /// <summary>Writes to StandIn.Host.Log: "msg", "Warning: msg", "Error: msg", "Exception: ...".</summary>
    public static class Debug
    {
        static void Write(string prefix, object message) => Host.Log?.WriteLine(prefix + (message?.ToString() ?? "Null"));
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogException(Exception e)
        {
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Write("Exception: ", e.GetType().FullName + ": " + e.Message + (at != null ? " (" + at + ")" : ""));
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// All four answers are fixed: an Android player, outside the editor, with no splash
        /// screen, and reachable over a local network even when no network is there.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isShowingSplashScreen => false;
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The folder in STANDIN_DATA (read each time), else "standin-data" in the temp folder; created.</summary>
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("STANDIN_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "standin-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        /// <summary>
        /// Only logs the URL; unlike Unity, nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        /// <summary>
        /// Only raises the host's flag; unlike a Unity player, the process does not exit here.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.json, written on each change.</summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Store Loaded
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
                return store ??= new Store();
            }
        }
        internal static void Reload() => store = null;

        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            Loaded.ints.Remove(key); Loaded.floats.Remove(key); Loaded.strings.Remove(key);
            into[key] = value;
            Save();
        }
        public static void SetInt(string key, int value) => Set(Loaded.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Loaded.floats, key, value);
        public static void SetString(string key, string value) => Set(Loaded.strings, key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Loaded.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Loaded.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Loaded.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteKey(string key) { Loaded.ints.Remove(key); Loaded.floats.Remove(key); Loaded.strings.Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Loaded, new JsonSerializerOptions { NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals }));
    }

    /// <summary>A prefab registered by the host; art (Sprite, Texture2D, AudioClip) is a blank placeholder; otherwise null.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            if (Engine.prefabs.TryGetValue(path ?? "", out var prefab) && !Object.IsNull(prefab))
                return type.IsInstanceOfType(prefab) ? prefab : typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
            if (Engine.assets.TryGetValue((path, type), out var a)) return a;
            Object art = type == typeof(Sprite) ? new Sprite()
                : type == typeof(Texture2D) || type == typeof(Texture) ? new Texture2D(1, 1)
                : type == typeof(AudioClip) ? (Object)new AudioClip() : null;
            if (art == null) return null;
            art.name = path.Split('/').Last();
            return Engine.assets[(path, type)] = art;
        }
        /// <summary>
        /// Unloads nothing, and the returned operation carries no completion test.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(null);
    }

    /// <summary>Draws nothing. main: the first enabled camera on an active object tagged "MainCamera".</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        /// <summary>
        /// Returns the screen point unchanged; Unity projects it through the camera, so screen
        /// pixels stand in for world units here.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>LoadScene takes effect at the end of the frame (see StandIn.Host.SceneLoader).</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
