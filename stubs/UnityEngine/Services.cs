// Stand-in for the Unity engine: time, input, saved data, cursor, screen, quality, application, logs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This is a fixed 1/60 s on every frame, also inside FixedUpdate. Unity's deltaTime
        /// follows the real frame time, and it reads the fixed step inside FixedUpdate.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)Engine.Now;
        public static int frameCount => Engine.Frame;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl
    }

    /// <summary>
    /// Keys come from the host (Press, Release); the named axes are project settings the host sets
    /// (SetAxis). GetKeyDown and GetKeyUp hold for the one frame a key goes down or up.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool pressed)> pending = new List<(KeyCode, bool)>();
        static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> axes = new Dictionary<string, (KeyCode, KeyCode)>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static float GetAxis(string axisName)
        {
            var axis = Axis(axisName);
            // The result jumps straight to -1, 0 or 1, like Unity's GetAxisRaw, while Unity's
            // GetAxis eases towards that value through the axis's sensitivity and gravity.
            return (held.Contains(axis.positive) ? 1f : 0f) - (held.Contains(axis.negative) ? 1f : 0f);
        }

        public static bool GetButton(string buttonName) => held.Contains(Axis(buttonName).positive);

        static (KeyCode negative, KeyCode positive) Axis(string name)
        {
            if (name == null || !axes.TryGetValue(name, out var axis)) throw new ArgumentException("Input Axis " + name + " is not setup.");
            return axis;
        }

        public static void SetAxis(string name, KeyCode negative, KeyCode positive) => axes[name] = (negative, positive);
        public static void Press(KeyCode key) => pending.Add((key, true));
        public static void Release(KeyCode key) => pending.Add((key, false));

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            foreach (var (key, pressed) in pending)
            {
                if (pressed && held.Add(key)) down.Add(key);
                if (!pressed && held.Remove(key)) up.Add(key);
            }
            pending.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pending.Clear();
            down.Clear();
            up.Clear();
        }
    }

    /// <summary>Saved data, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static IEnumerable<KeyValuePair<string, object>> Entries => values;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public static class Screen
    {
        public static bool fullScreen;
        public static int width = 1920, height = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size applies at once here, while Unity switches the resolution only when the
            // current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    /// <summary>Editor drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
