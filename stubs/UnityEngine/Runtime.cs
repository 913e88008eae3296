// Stand-in for the Unity engine's runtime services (not Unity itself): application facts, player
// prefs held in memory, logging to the console, simulated time and input, the active scene and the
// XR state. The host sets what a device would.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// This is settable here, with a default of 1.0. In Unity the version is read-only and
        /// comes from the build's settings.
        /// </summary>
        public static string version { get; set; } = "1.0";
        public static string streamingAssetsPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        /// <summary>
        /// Only prints the address, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class PlayerPrefs {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private static T Get<T>(string key, T defaultValue) {
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This is advanced by PlayerLoop.Frame with the host's deltaTime, not by the wall clock as
        /// in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { Escape = 27, Alpha1 = 49, Alpha2 = 50 }

    // A press or release set by the host shows as Down or Up during the next frame only.
    public static class Input {
        private static HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();
        private static HashSet<object> nextDown = new HashSet<object>(), nextUp = new HashSet<object>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(button); }
        public static void SetKey(KeyCode key, bool pressed) { (pressed ? nextDown : nextUp).Add(key); }
        public static void SetMouseButton(int button, bool pressed) { (pressed ? nextDown : nextUp).Add(button); }

        internal static void NextFrame() {
            down = nextDown;
            up = nextUp;
            nextDown = new HashSet<object>();
            nextUp = new HashSet<object>();
        }
    }
}

namespace UnityEngine.SceneManagement {
    public class Scene {
        public string name { get; set; } = "";
    }

    public static class SceneManager {
        private static readonly Scene active = new Scene();

        public static Scene GetActiveScene() { return active; }
    }
}

namespace UnityEngine.XR {
    public static class XRSettings {
        public static bool enabled { get; set; }
        public static bool isDeviceActive { get; set; }
    }
}
