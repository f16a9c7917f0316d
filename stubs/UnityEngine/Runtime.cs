// Stand-in for Unity's runtime services: Time, Debug, Input, Application, Screen, RenderSettings,
// Handheld, PlayerPrefs (kept in a file under persistentDataPath) and Resources (the data files
// under Resources/, prefabs the start class registered, blank placeholders for missing art).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
        public static float time => Engine.time;
        public static float realtimeSinceStartup => Engine.realtime;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public static class Debug
    {
        /// <summary>The host runs the game as a development build, where its test keys work; only tests set a shipped build.</summary>
        public static bool isDebugBuild { get; set; } = true;
        /// <summary>
        /// Unlike Unity, which writes to its own console and log file, messages go to standard
        /// error here, and GameTest.Log captures them there.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    }

    public enum KeyCode { None = 0, Space = 32, Escape = 27, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public enum RuntimePlatform { Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        /// <summary>
        /// This is fixed at Android on every machine, whereas Unity reports the platform that is
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; internal set; } = ".";
        internal static bool quitRequested;

        /// <summary>
        /// Only zh and en cultures are mapped here, and any zh culture gives ChineseSimplified.
        /// Every other language gives Unknown, where Unity would name it.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.ChineseSimplified
            : CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;

        public static void Quit() => quitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The fullscreen argument is ignored, and width and height change at once.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }

        internal static void Reset() => SetResolution(1080, 1920, true);
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static float fogEndDistance { get; set; } = 300;
    }

    public static class Handheld
    {
        public static int vibrations { get; internal set; }

        public static void Vibrate()
        {
            // The call is counted and logged, and nothing vibrates.
            vibrations++;
            Debug.Log("[device] vibrate");
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            dirty = true;
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            dirty = true;
        }

        internal static void Load()
        {
            values.Clear();
            dirty = false;
            if (!System.IO.File.Exists(File)) return;
            using var doc = JsonDocument.Parse(System.IO.File.ReadAllText(File));
            foreach (var p in doc.RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
        }

        internal static void Flush()
        {
            if (!dirty) return;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            dirty = false;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Reset() => assets.Clear();

        /// <summary>Host-side: makes a tree built by the start class a prefab that Load and data files name.</summary>
        public static void Register(string path, GameObject prefab)
        {
            Engine.MakeAsset(prefab);
            assets[path] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var known)) return known as T;
            Object asset;
            string json = Path.Combine(Folder, path + ".json"), txt = Path.Combine(Folder, path + ".txt");
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && System.IO.File.Exists(json))
                asset = AssetReader.Read(typeof(T), System.IO.File.ReadAllText(json), assets);
            else if (typeof(T) == typeof(TextAsset) && System.IO.File.Exists(txt))
                asset = new TextAsset { text = System.IO.File.ReadAllText(txt) };
            else if (typeof(ScriptableObject).IsAssignableFrom(typeof(T))) return null;
            else if (typeof(T) == typeof(GameObject))
            {
                var blank = new GameObject(path);
                Engine.MakeAsset(blank);
                asset = blank;
            }
            else asset = (Object)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            assets[path] = asset;
            return (T)asset;
        }
    }
}
