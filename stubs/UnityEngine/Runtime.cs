// Stand-in for the Unity engine (not Unity): time, input, screen, application, player prefs,
// resources, logging and scene loading, with the host's hooks to set what a device would give.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { None = 0, Escape = 27, J = 106, S = 115 }

    public static class Input
    {
        static readonly bool[] down = new bool[3], up = new bool[3], held = new bool[3];
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        /// <summary>Host: the pointer for the next frame, pressed (true), released (false) or moved (null).</summary>
        public static void SetMouse(Vector3 position, bool? press)
        {
            mousePosition = position;
            if (press == true) { down[0] = true; held[0] = true; }
            if (press == false) { up[0] = true; held[0] = false; }
        }
        /// <summary>Host: a key released in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => keysUp.Add(key);
        internal static void EndFrame() { Array.Clear(down, 0, 3); Array.Clear(up, 0, 3); keysUp.Clear(); }
        internal static void Clear() { EndFrame(); Array.Clear(held, 0, 3); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static int sleepTimeout;
        /// <summary>
        /// Sets the size at once and ignores fullscreen, and the size starts at 1080 by 1920 rather
        /// than the device's screen.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>False: the stand-in plays the device build, so the Android calls run against the bridge stand-in.</summary>
        public static bool isEditor => false;
        public static string persistentDataPath { get; internal set; } = Path.GetTempPath();
        /// <summary>
        /// This path sits under persistentDataPath here, whereas in Unity dataPath is the game's
        /// own data folder, apart from persistentDataPath.
        /// </summary>
        public static string dataPath => Path.Combine(persistentDataPath, "Data");
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitCalled;
        /// <summary>
        /// OpenURL only records and logs the address instead of opening it. Quit likewise only sets
        /// QuitCalled and logs, where Unity closes the application.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Engine.Write("URL: " + url); }
        public static void Quit() { QuitCalled = true; Engine.Write("Quit"); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 3))
            {
                string key = Uri.UnescapeDataString(f[1]), text = Uri.UnescapeDataString(f[2]);
                values[key] = f[0] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
                    : f[0] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" +
                Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        /// <summary>Host: the saved values, for the Player's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(p => p.Key, StringComparer.Ordinal);
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.* beside the game's assembly as a TextAsset; null when there is none.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only a file's text comes back, as a TextAsset, while Unity's Resources.Load returns
            // any asset type.
            return file == null || Path.GetFileName(path) == string.Empty ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        /// <summary>
        /// Does nothing here, whereas Unity frees unused assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write("Log: " + message);
        public static void LogWarning(object message) => Engine.Write("Warning: " + message);
        public static void LogError(object message) => Engine.Write("Error: " + message);
        public static void LogException(Exception exception) => Engine.LogException(exception);
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize)
        {
            Texture2D shot = new Texture2D(Screen.width * superSize, Screen.height * superSize);
            File.WriteAllBytes(filename, shot.EncodeToPNG());
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => Engine.SceneRoots();
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
