// Stand-in for Unity's Application (version, platform, OpenURL that only logs, and the log events that Debug
// raises with Unity-style stack traces), Debug, PlayerPrefs (saved to playerprefs.json in the current folder, read
// back by the next run) and the legacy Input (keys that the host presses or holds).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        /// <summary>
        /// These can be set here and start from fixed values; Unity's version and platform are
        /// read-only and come from the build and the running system.
        /// </summary>
        public static string version { get; set; } = "0.221.4";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url) => Debug.Log($"Application.OpenURL: {url}");

        /// <summary>
        /// Writes each message to standard output and fires both events at once on the calling
        /// thread; Unity raises logMessageReceived only for messages logged on the main thread.
        /// </summary>
        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            string level = type == LogType.Log ? "Info" : type == LogType.Warning ? "Warning" : "Error";
            string trace = type == LogType.Exception || type == LogType.Error ? "\n" + stackTrace.TrimEnd() : string.Empty;
            lock (typeof(Application)) System.Console.Out.WriteLine($"[{level}:Unity Log] {condition}{trace}");
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Raise(message?.ToString() ?? "Null", Caller(), LogType.Log);
        public static void LogWarning(object message) => Application.Raise(message?.ToString() ?? "Null", Caller(), LogType.Warning);
        public static void LogError(object message) => Application.Raise(message?.ToString() ?? "Null", Caller(), LogType.Error);

        public static void LogException(Exception exception) =>
            Application.Raise($"{exception.GetType().Name}: {exception.Message}", Format(new System.Diagnostics.StackTrace(exception, true)), LogType.Exception);

        private static string Caller() => Format(new System.Diagnostics.StackTrace(2, true));

        // One frame a line, as Unity writes them: Namespace.Type.Method (args) (at /path/File.cs:line)
        private static string Format(System.Diagnostics.StackTrace trace)
        {
            var sb = new StringBuilder();
            foreach (System.Diagnostics.StackFrame frame in trace.GetFrames())
            {
                MethodBase method = frame.GetMethod();
                if (method == null) continue;
                string args = string.Join(", ", method.GetParameters().Select(p => $"{p.ParameterType.FullName} {p.Name}"));
                sb.Append($"{method.DeclaringType?.FullName}.{method.Name} ({args})");
                if (!string.IsNullOrEmpty(frame.GetFileName())) sb.Append($" (at {frame.GetFileName()}:{frame.GetFileLineNumber()})");
                sb.Append('\n');
            }
            return sb.ToString();
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_values;
        private static string FilePath => Path.Combine(Environment.CurrentDirectory, "playerprefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_values;
                foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                {
                    s_values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number
                        ? pair.Value.TryGetInt32(out int i) ? i : (object)pair.Value.GetSingle()
                        : pair.Value.GetString();
                }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            lock (typeof(PlayerPrefs)) Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            lock (typeof(PlayerPrefs)) Values[key] = value;
        }

        public static void DeleteAll()
        {
            lock (typeof(PlayerPrefs)) Values.Clear();
        }

        /// <summary>
        /// Only this call writes the file, so values set without it are lost when the process ends;
        /// Unity also saves PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            lock (typeof(PlayerPrefs)) File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>
    /// Holds only some keys, numbered in order from zero; Unity's KeyCode gives them other values
    /// (Backspace is 8, A is 97), so an int cast to or from a key differs from Unity's.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadEnter, UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> s_downFrame = new Dictionary<KeyCode, int>();
        private static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => s_downFrame.TryGetValue(key, out int frame) && frame == Time.frameCount;
        public static bool GetKey(KeyCode key) => s_held.Contains(key) || GetKeyDown(key);

        // Host side: the key goes down in the next frame that the host runs, and is up again after it.
        public static void PressKey(KeyCode key) => s_downFrame[key] = Time.frameCount + 1;

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held) s_held.Add(key);
            else s_held.Remove(key);
        }
    }
}
