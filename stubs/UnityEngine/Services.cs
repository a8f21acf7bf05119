// Stand-in for the Unity engine: the clock, input, level loading, logging, player prefs and
// resources, each fed by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Returns the raw delta, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// Fixed at 0.02 and read-only here, unlike Unity, where fixedDeltaTime can be set and 0.02
        /// is only its default.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>Frame time not yet run as fixed steps.</summary>
        internal static float fixedTimeDue;
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }

        internal static void Advance(float delta)
        {
            deltaTime = delta;
            time += delta;
            timeSinceLevelLoad += delta;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            fixedTimeDue = 0;
            time = 0;
            timeSinceLevelLoad = 0;
        }
    }

    public enum KeyCode { A, D, G, S, Space, Return, Escape, UpArrow, DownArrow, LeftShift, Mouse0 }

    /// <summary>A key pressed for a frame is down in that frame only; a held key stays held.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        /// <summary>Screen pixels, origin bottom-left.</summary>
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) { return _held.Contains(key) || _down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        internal static void Press(KeyCode key) { _pressed.Add(key); }

        internal static void Hold(KeyCode key)
        {
            _held.Add(key);
            _pressed.Add(key);
        }

        internal static void Release(KeyCode key) { _held.Remove(key); }

        internal static void BeginFrame()
        {
            _down.UnionWith(_pressed);
            _pressed.Clear();
        }

        internal static void EndFrame() { _down.Clear(); }

        internal static void Reset()
        {
            _held.Clear();
            _pressed.Clear();
            _down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(string.Empty, message); }
        public static void LogWarning(object message) { Host.Write("Warning: ", message); }
        public static void LogError(object message) { Host.Write("Error: ", message); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            Host.Assets.TryGetValue(path, out asset);
            return asset;
        }
    }

    /// <summary>In memory, or in a plain text file of key=value lines, written on each change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        static string _file;

        internal static void Open(string file)
        {
            _file = file;
            _values.Clear();
            if (file != null && File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                    {
                        _values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                    }
                }
            }
        }

        public static bool HasKey(string key) { return _values.ContainsKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return _values.ContainsKey(key) && int.TryParse(_values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return _values.ContainsKey(key) && float.TryParse(_values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static string GetString(string key) { return _values.ContainsKey(key) ? _values[key] : string.Empty; }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, string value)
        {
            _values[key] = value;
            if (_file != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in _values)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                File.WriteAllLines(_file, lines);
            }
        }
    }
}
