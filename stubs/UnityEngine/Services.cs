// Stand-in for the Unity engine's services: time, input, screen, saved prefs, application, sound, logging and GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Escape, UpArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Held(key);
        public static bool GetKeyDown(KeyCode key) => Host.Down(key);
        public static Vector3 mousePosition { get; internal set; }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 whatever the display, where Unity reports the real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static ScreenOrientation orientation { get; set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for this process only and only ints are kept; Unity's PlayerPrefs
        /// write to disk and keep values between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class AsyncOperation { }

    public static class Application
    {
        public static void LoadLevel(string name) => Host.pendingScene = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Host.Quit = true;
        }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
        public static void LogError(object message) => Log(message);
    }

    public static class GUI
    {
        internal static readonly List<(GameObject owner, string text)> drawn = new List<(GameObject, string)>();
        internal static GameObject owner;
        public static void Box(Rect position, string text) => drawn.Add((owner, "Box " + position + " '" + text + "'"));
        public static void Label(Rect position, string text) => drawn.Add((owner, "Label " + position + " '" + text + "'"));
        /// <summary>What the object's OnGUI drew in the last frame.</summary>
        public static IEnumerable<string> DrawnBy(GameObject gameObject)
        {
            foreach (var d in drawn) if (d.owner == gameObject) yield return d.text;
        }
    }
}
