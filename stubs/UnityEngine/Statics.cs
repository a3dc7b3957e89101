// Stand-in for the Unity engine: time, random numbers, input, screen, application, scenes and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        public static float time => (float)Engine.time;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : min + generator.Next(max - min);

        /// <summary>Both bounds are included.</summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 540 by 960 in this stub whatever the display, unlike Unity, which reports the
        /// real screen size in pixels.
        /// </summary>
        public static int width => 540;
        public static int height => 960;
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Input as the player's commands set it, for one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static int touchCount => touches.Count;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static Touch GetTouch(int index) => touches[index];

        internal static void Clear()
        {
            keysDown.Clear();
            touches.Clear();
            acceleration = new Vector3(0f, 0f, -1f);
        }
    }

    public static class Application
    {
        public static bool isEditor => false;
        public static string loadedLevelName => Engine.sceneName;

        /// <summary>The folder that UNITY_PERSISTENT_DATA_PATH names, else one under the home directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "lovetest");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name) => Engine.RequestScene(name);

        public static void LoadLevelAsync(string name) => Engine.RequestScene(name);

        /// <summary>
        /// Only prints the URL in this stub; Unity opens it with the device's browser or matching
        /// app.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("url: " + url);

        public static void Quit()
        {
            Engine.Print("app: quit");
            Engine.quit = true;
        }
    }

    /// <summary>Saved settings, kept in a file in persistentDataPath and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        internal static bool loaded;
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (!loaded)
                {
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
                        : new Dictionary<string, JsonElement>();
                    loaded = true;
                }
                return values;
            }
        }

        /// <summary>
        /// Writes the whole file on every change in this stub, whereas Unity keeps changes in
        /// memory until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;

        public static string GetString(string key) =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(file, "{}");
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Print("device: vibrate");
    }

    public class TouchScreenKeyboard
    {
        /// <summary>
        /// Ignores every argument and shows nothing but a printed line in this stub; Unity opens
        /// the on-screen keyboard with these options.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection,
            bool multiline, bool secure, bool alert)
        {
            Engine.Print("device: keyboard open");
            return new TouchScreenKeyboard();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Engine.sceneName;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene();
    }
}
