// Stand-in for the Unity engine (UnityEngine): Time, Input, Touch, KeyCode, Application, Screen,
// Debug, GUI, PlayerPrefs and SerializeField. A plain replacement written for the player, not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return Engine.Step; } }
    }

    public enum KeyCode { Escape, UpArrow, DownArrow }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    // Keys are named as Unity's Input.GetKey(string) names them: "up", "down", "left", "right", "escape".
    public static class Input
    {
        internal static string down, held;
        internal static Touch[] current = new Touch[0];

        public static Touch[] touches { get { return current; } }

        public static bool GetKeyDown(string name) { return down == name; }
        public static bool GetKeyDown(KeyCode key) { return down == Name(key); }
        public static bool GetKey(KeyCode key) { return held == Name(key); }

        static string Name(KeyCode key)
        {
            return key == KeyCode.Escape ? "escape" : key == KeyCode.UpArrow ? "up" : "down";
        }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        // The scene is replaced at the end of the frame.
        public static void LoadLevel(int index) { Engine.sceneToLoad = Engine.sceneNames[index]; }
        public static void LoadLevel(string name) { Engine.sceneToLoad = name; }

        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 720 by 1280 here. Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// Nothing is drawn here. Only the text is recorded, and position and style are ignored,
        /// whereas Unity draws the label during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Engine.labels.Add(text); }
    }

    // Kept in a text file, one key a line; PLAYERPREFS_FILE names it.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static Dictionary<string, object> Prefs
        {
            get {
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "playerprefs.txt");
                if (file == loadedFrom) return prefs;
                loadedFrom = file;
                prefs = new Dictionary<string, object>();
                if (!File.Exists(file)) return prefs;
                foreach (string line in File.ReadAllLines(file)) {
                    string[] p = line.Split('\t', 3);
                    prefs[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
                }
                return prefs;
            }
        }

        static void Set(string key, object value)
        {
            if (value == null) Prefs.Remove(key); else Prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
            // Here every set or delete rewrites the whole file at once. Unity keeps changes in
            // memory until PlayerPrefs.Save or quitting, and stores them in a platform location
            // rather than a text file.
            File.WriteAllLines(loadedFrom, prefs.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static int GetInt(string key) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteKey(string key) { Set(key, null); }
    }
}
