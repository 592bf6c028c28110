// Stand-in for Unity's runtime services: Time, Input, Screen, Application, PlayerPrefs (kept in a file the host names),
// Debug (to a log file the host names, as a device's log), Resources (src/Resources beside the game assembly), SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = EngineHost.FrameTime;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; frameCount = 0; timeScale = 1f; }
    }

    /// <summary>
    /// Only Escape is defined here, where Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode { Escape }
    public enum RuntimePlatform { Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    /// <summary>Keys and the pointer as the host types them: a key is down for one frame; the pointer is held until released.</summary>
    public static partial class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool pointer;
        public static Vector3 mousePosition { get; private set; }

        public static void PressKey(KeyCode key) { pending.Add(key); }
        public static void SetPointer(bool held, Vector2 screenPosition) { pointer = held; mousePosition = screenPosition; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only "Fire1" answers, and only as the held pointer; Unity takes button names from the
        /// Input Manager.
        /// </summary>
        public static bool GetButton(string name) { return name == "Fire1" && pointer; }
        public static bool GetMouseButton(int button) { return button == 0 && pointer; }

        internal static void BeginFrame() { down.Clear(); down.UnionWith(pending); pending.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Reset() { pending.Clear(); down.Clear(); pointer = false; mousePosition = Vector3.zero; }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Plain fields with a fixed default, where Unity's are read-only properties giving the
        /// real screen size.
        /// </summary>
        public static int width = 720, height = 1280;
        public static int sleepTimeout;
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    /// <summary>
    /// Has none of Unity's isDone or progress members, so it is only something to yield on.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }

    public static partial class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Always Android here; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// The working directory, where Unity gives a per-application folder.
        /// </summary>
        public static string persistentDataPath = Directory.GetCurrentDirectory();
        public static void Quit() { EngineHost.Quit(); }
        /// <summary>The scene is replaced at the end of the frame, by the host's builder for that index.</summary>
        public static AsyncOperation LoadLevelAsync(int index) { EngineHost.RequestScene(index); return new AsyncOperation(); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed strings, where Unity reports values read from the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
        public static string deviceModel { get { return "stand-in"; } }
    }

    /// <summary>Saved values, typed as Unity keeps them; written to FilePath on every change when a host names one.</summary>
    public static partial class PlayerPrefs
    {
        class Store { public Dictionary<string, int> Ints { get; set; } = new(); public Dictionary<string, float> Floats { get; set; } = new(); public Dictionary<string, string> Strings { get; set; } = new(); }
        static Store store = new Store();
        static string path;

        public static string FilePath
        {
            get { return path; }
            set { path = value; store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store(); }
        }
        internal static void Reset() { path = null; store = new Store(); }

        public static int GetInt(string key, int defaultValue = 0) { return store.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return store.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return store.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Each setter writes the file at once, while Unity writes on Save or when the application
        /// quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); store.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); store.Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); store.Strings[key] = value; Save(); }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(store)); }
        static void Remove(string key) { store.Ints.Remove(key); store.Floats.Remove(key); store.Strings.Remove(key); }
    }

    public static partial class Debug
    {
        static StreamWriter log;
        /// <summary>The device log; nothing is kept when no file is named.</summary>
        public static string LogFile
        {
            set { log?.Dispose(); log = value == null ? null : new StreamWriter(value, false) { AutoFlush = false }; }
        }
        public static void Log(object message) { log?.WriteLine(message); }
        public static void LogWarning(object message) { log?.WriteLine("Warning: " + message); }
        public static void LogError(object message) { log?.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { log?.WriteLine("Exception: " + e); }
    }

    public partial class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    /// <summary>Reads src/Resources, copied beside the game assembly. Text files come back as TextAssets; there is no art,
    /// so sprites are blank placeholders named after their files.</summary>
    public static partial class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
        public static Object Load(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            // The first file whose name matches, of any extension, comes back as a TextAsset;
            // Unity returns the asset in its own type.
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Select(f => typeof(T) == typeof(Sprite)
                    ? (Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }
                    : new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) })
                .OfType<T>().ToArray();
        }
    }
}
