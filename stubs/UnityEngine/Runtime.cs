// Stand-in for the Unity engine's runtime services (UnityEngine): time, input, screen,
// application, saved preferences, logging and resources, only the members that the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Values here run 0, 1, 2 in listed order, unlike Unity, where letters and Escape take
    /// character codes, so casts to int differ.
    /// </summary>
    public enum KeyCode { None, D, J, M, O, T, Escape, LeftControl, LeftAlt }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        /// <summary>True during the frame in which the key was released.</summary>
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// A settable field with a fixed start, where Unity's Screen.width is a read-only property
        /// giving the current resolution.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;
    }

    public static class Application
    {
        public static string version = "1.0";
        public static int targetFrameRate = -1;
    }

    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Assets that the host ships as resources, found by name.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object
        {
            Object found;
            return assets.TryGetValue(path, out found) ? found as T : null;
        }
    }

    /// <summary>
    /// Saved choices, kept in a JSON file. The file is the PLAYER_PREFS environment variable, else
    /// player.prefs in the working folder; the host may point it elsewhere.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        internal static string File
        {
            get { return file ?? Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "player.prefs"; }
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Rewrites the file on every set, whereas Unity keeps changes in memory until quit or
            // Save.
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        static string Get(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int i;
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float f;
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values.Clear();
            System.IO.File.WriteAllText(File, "{}");
        }
    }
}
