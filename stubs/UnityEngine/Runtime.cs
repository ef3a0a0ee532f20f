// Stand-in for the Unity engine's runtime services: Time (driven by Engine.Step), Input (set by the
// start and the tests), PlayerPrefs (kept in a plain key/value file), Resources (data files under
// the game's Resources folder, registered prefabs, blank placeholders), Debug, Application,
// Screen, SystemInfo, Handheld and the immediate-mode GUI (nothing drawn).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        /// <summary>
        /// Unlike Unity, where this is wall-clock time, here it is only the sum of the unscaled
        /// steps passed to Advance, so it stands still between frames.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int tapCount;
    }

    /// <summary>What the device reports; the start and the tests set it as a player's hand would.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void Reset()
        {
            acceleration = mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    /// <summary>
    /// A dictionary written by Save() to a plain key/value file and read back at first use. The file
    /// is PLAYERPREFS_PATH, else PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_values;

        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null) Load();
                return s_values;
            }
        }

        static void Load()
        {
            s_values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split(new[] { '\t' }, 3);
                if (p.Length < 3) continue;
                string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
                if (p[0] == "i") s_values[key] = int.Parse(val, CultureInfo.InvariantCulture);
                else if (p[0] == "f") s_values[key] = float.Parse(val, CultureInfo.InvariantCulture);
                else s_values[key] = val;
            }
        }

        internal static void Reload() { s_values = null; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(val));
            }
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }

    /// <summary>
    /// Load(path): a registered prefab, a TextAsset for a data file, a blank AudioClip for a sound
    /// placeholder, else a blank placeholder object named after the path. Files are looked up under
    /// RESOURCES_PATH, else the Resources folder beside the game's assembly.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static string Root
        {
            get
            {
                return Environment.GetEnvironmentVariable("RESOURCES_PATH") ??
                    Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        internal static void Register(string path, Object asset) { s_registered[path] = asset; }
        internal static void Clear() { s_registered.Clear(); s_loaded.Clear(); }

        public static Object Load(string path)
        {
            Object o;
            if (s_registered.TryGetValue(path, out o) || s_loaded.TryGetValue(path, out o)) return o;
            // A path with no registered asset and no file gives a cached blank placeholder here,
            // whereas Unity's Resources.Load returns null for a missing asset.
            string file = FindFile(path);
            if (file != null) o = FromFile(file, path);
            else o = Engine.Placeholder(path.Substring(path.LastIndexOf('/') + 1), null, true);
            s_loaded[path] = o;
            return o;
        }
        /// <summary>
        /// The type is ignored in this stub, while Unity's typed Load returns null when the asset
        /// it finds is not of that type.
        /// </summary>
        public static Object Load(string path, Type type) { return Load(path); }

        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> r = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return r.ToArray();
            List<string> files = new List<string>(Directory.GetFiles(dir));
            files.Sort(StringComparer.Ordinal);
            foreach (string f in files)
            {
                Object o = Load(path + "/" + Path.GetFileNameWithoutExtension(f));
                if (type.IsInstanceOfType(o)) r.Add(o);
            }
            return r.ToArray();
        }

        /// <summary>
        /// Nothing is unloaded in this stub, unlike Unity, which frees assets that are no longer
        /// referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path)), name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(f) == name) return f;
            return null;
        }

        static Object FromFile(string file, string path)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".json" || ext == ".txt" || ext == ".bytes" || ext == ".xml")
                return new TextAsset(File.ReadAllText(file)) { name = name };
            return new AudioClip { name = name };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        /// <summary>As in Unity, a TextAsset's ToString is its text (the game's readers rely on it).</summary>
        public override string ToString() { return text; }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always true here, while Unity gives true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        static bool Verbose { get { return Environment.GetEnvironmentVariable("UNITY_LOG") == "1"; } }

        public static void Log(object message) { Tell(Convert.ToString(message), LogType.Log); }
        public static void LogWarning(object message) { Report("Warning: " + message, LogType.Warning); }
        public static void LogError(object message) { Report("Error: " + message, LogType.Error); }
        public static void LogException(Exception e) { Report("Exception: " + e, LogType.Exception); }

        static void Report(string line, LogType type)
        {
            Engine.Errors.Add(line);
            Tell(line, type);
        }

        static void Tell(string line, LogType type)
        {
            if (Verbose) Console.Error.WriteLine(line);
            // The callback gets an empty stack trace here, where Unity passes the trace of the
            // logged call.
            if (Application.s_logCallback != null) Application.s_logCallback(line, "", type);
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback s_logCallback;
        public static void RegisterLogCallback(LogCallback handler) { s_logCallback = handler; }

        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>Scenes are not written: loading one is done at once.</summary>
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(); }
        public static void Quit() { Engine.Quit(); }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static int width = 768;
        public static int height = 1024;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // This gives DEVICE_ID, else a fixed string, where Unity reports an identifier of the
            // actual device.
            get { return Environment.GetEnvironmentVariable("DEVICE_ID") ?? "5f1c2a90-7d3e-4b8a-9c61-0e2f4d7a8b13"; }
        }
        public static string deviceModel { get { return "Stand-in Device"; } }
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    /// <summary>Movie playback: nothing is shown, so it ends at once.</summary>
    public static class Handheld
    {
        /// <summary>
        /// The body is empty, so the call returns at once, whereas Unity plays the movie full
        /// screen.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode) { }
    }

    /// <summary>
    /// The immediate-mode GUI draws nothing; the labels of the last OnGUI pass are kept in Drawn (what
    /// the screen would show). A button reports a click when its text has been queued with Click, as a
    /// player's tap on it would.
    /// </summary>
    public static class GUI
    {
        static readonly List<string> s_clicks = new List<string>();
        public static readonly List<string> Drawn = new List<string>();
        public static void Click(string text) { s_clicks.Add(text); }
        internal static bool Take(string text) { return s_clicks.Remove(text); }
        /// <summary>
        /// Nothing is drawn, and the button is true only when its text was queued by Click; each
        /// queued click is consumed once, where Unity reports a real press.
        /// </summary>
        public static bool Button(Rect position, string text) { return Take(text); }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Take(text); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Drawn.Add(text); }
        public static void Space(float pixels) { }
    }

    public sealed class GUISkin : Object { }
}
