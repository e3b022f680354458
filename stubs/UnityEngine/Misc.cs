// Stand-in for the Unity 4 engine (UnityEngine), only what the game's scripts call:
// Input, Time, Application, PlayerPrefs, Resources, audio, WWW, GUI and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // The host has a mouse and no touchscreen.
    public static class Input
    {
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
        public static Vector3 mousePosition { get; set; }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// Always 0.02 seconds here, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is true only inside the editor.
        /// </summary>
        public static bool isEditor => true;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Destroys all but DontDestroyOnLoad objects and builds the registered scene (at the end of the frame).
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
        /// <summary>
        /// Only prints the address, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Player.Print("url " + url);
    }

    // In memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value ?? "";
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Does nothing and nothing survives the process, unlike Unity, which writes the prefs to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();

        // What the host registered, else null; a registered build runs once, at the first Load, as a prefab.
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var a)) return a;
            if (!builders.TryGetValue(path, out var build)) return null;
            builders.Remove(path);
            return assets[path] = Engine.BuildAsset(build);
        }

        public static void Register(string path, Object asset)
        {
            builders.Remove(path);
            assets[path] = asset;
        }

        public static void Register(string path, Func<GameObject> build)
        {
            assets.Remove(path);
            builders[path] = build;
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    // The host prints what plays.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play()
        {
            if (clip == null) return;
            Player.Print("play " + clip.name + (loop ? " loop" : ""));
        }

        public void Stop()
        {
            if (clip == null) return;
            Player.Print("stop " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Player.Print("sound " + clip.name);
        }

    }

    // Records the request; opens no connection.
    public sealed class WWW
    {
        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            Player.Print("www " + url);
        }

        public static string EscapeURL(string s) => string.IsNullOrEmpty(s) ? "" : Uri.EscapeDataString(s);
    }

    // Immediate-mode fields; the host sets values by call order within an OnGUI pass (Player.SetField/FlipToggle).
    public static class GUI
    {
        static int calls;
        static readonly Dictionary<int, string> texts = new Dictionary<int, string>();
        static readonly HashSet<int> flips = new HashSet<int>();
        static List<string> drawing = new List<string>();
        internal static List<string> drawn = new List<string>();

        /// <summary>
        /// The position and label are ignored and only a line is recorded, unlike Unity, which
        /// draws the control.
        /// </summary>
        public static bool Toggle(Rect position, bool value, string text)
        {
            if (flips.Contains(++calls)) value = !value;
            drawing.Add(value ? "toggle on" : "toggle off");
            return value;
        }

        public static string TextField(Rect position, string text)
        {
            if (texts.TryGetValue(++calls, out var t)) text = t;
            drawing.Add("text " + text);
            return text;
        }

        internal static void SetField(int n, string text) => texts[n] = text;
        internal static void FlipToggle(int n) => flips.Add(n);

        internal static void Begin()
        {
            calls = 0;
            drawing = new List<string>();
        }

        // Pending values are used up by the first pass that draws anything.
        internal static void End()
        {
            drawn = drawing;
            if (calls == 0) return;
            texts.Clear();
            flips.Clear();
        }

        internal static void Reset()
        {
            calls = 0;
            texts.Clear();
            flips.Clear();
            drawing = new List<string>();
            drawn = new List<string>();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Print("log " + message);
    }
}
