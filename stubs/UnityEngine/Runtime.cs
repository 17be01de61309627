// Part of a plain stand-in for the Unity engine (see README): time, scenes, saved prefs, input and
// the console, written from what the scripts in src/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>The frame's length times timeScale.</summary>
        public static float deltaTime => Engine.frameLength * timeScale;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loadedLevel;
        /// <summary>Loads at the end of the current frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        public static void LoadLevel(string name) => Engine.pendingLoad = Engine.SceneIndex(name);
        public static void Quit() => Engine.HasQuit = true;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    /// <summary>Read by the scripts; the host sets its state.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition { get; set; }
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        /// <summary>True only in the first frame the button is held.</summary>
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        /// <summary>Engine part: the host sets an axis.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Engine part: the host holds or releases a button.</summary>
        public static void SetButton(string buttonName, bool down)
        {
            if (!down)
                held.Remove(buttonName);
            else if (held.Add(buttonName))
                pressed.Add(buttonName);
        }

        /// <summary>Engine part: the key is down in the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            pressed.Clear();
            keys.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        /// <summary>Counts scaled time.</summary>
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
