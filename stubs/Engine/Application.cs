// Stand-in of Unity's Debug, Application, PlayerPrefs (a dictionary saved to a file), Screen,
// SystemInfo, the Android bridge classes (they do nothing off Android), GUILayout and the
// inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public static class Debug
    {
        /// <summary>
        /// Always false here; Unity returns true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Write(message?.ToString() ?? "Null", "", LogType.Log); }
        /// <summary>
        /// The context object is dropped, so nothing gets highlighted as in Unity.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(message?.ToString() ?? "Null", "", LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(message?.ToString() ?? "Null", "", LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Write(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception); }
        public static void LogException(Exception e, Object context) { LogException(e); }
        public static void Assert(bool condition, object message = null) { if (!condition) Write("Assertion failed " + message, "", LogType.Assert); }
        /// <summary>
        /// These draw calls and Break do nothing here; in Unity they draw in the Scene view or
        /// pause the editor.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d = 0) { }
        public static void DrawRay(Vector3 a, Vector3 b) { }
        public static void Break() { }

        static bool inHandler;
        static void Write(string message, string stack, LogType type)
        {
            Runtime.LogWriter?.WriteLine("[" + type + "] " + message + (type == LogType.Exception ? "\n" + stack : ""));
            if (inHandler) return;
            inHandler = true;
            try { Application.Raise(message, stack, type); }
            finally { inHandler = false; }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;

        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "";
        public static string identifier { get; set; } = "com.game.terminal";
        /// <summary>
        /// A fixed string, not an engine version number.
        /// </summary>
        public static string unityVersion { get { return "stand-in"; } }
        /// <summary>
        /// Platform, editor, mobile, focus, reachability and language are fixed values here,
        /// whereas Unity reports the running device.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Settable here and placed under the system temporary folder; in Unity it is read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Portuguese; } }
        /// <summary>Every address the program opens, in order (the host prints them).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>
        /// Only records and prints the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit() { quitting?.Invoke(); Runtime.Quit(); }
        /// <summary>
        /// The exit code is ignored, unlike Unity on desktop players, which passes it to the
        /// process.
        /// </summary>
        public static void Quit(int exitCode) { Quit(); }

        internal static void Raise(string condition, string stack, LogType type)
        {
            logMessageReceived?.Invoke(condition, stack, type);
            logMessageReceivedThreaded?.Invoke(condition, stack, type);
        }

        internal static void ResetEvents() { logMessageReceived = null; logMessageReceivedThreaded = null; quitting = null; OpenedURLs.Clear(); }
    }

    public enum SystemLanguage { English, Portuguese, Spanish, French, German, Unknown }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Host side: the file the values live in; its values are read now.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values = new Dictionary<string, object>();
            if (path == null || !File.Exists(path)) return;
            foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                values[kv.Key] = kv.Value.ValueKind == JsonValueKind.String ? kv.Value.GetString()
                    : kv.Value.TryGetInt32(out var i) && !kv.Value.GetRawText().Contains(".") ? (object)i : (object)kv.Value.GetSingle();
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Writes only when UseFile has set a path; Unity also saves by itself on quit, which this
        /// class does not do.
        /// </summary>
        public static void Save()
        {
            if (file == null) return;
            var text = JsonSerializer.Serialize(values.ToDictionary(kv => kv.Key, kv => kv.Value is float f ? (object)(double)f : kv.Value));
            File.WriteAllText(file, text);
        }
    }

    public struct Resolution { public int width, height, refreshRate; }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        /// <summary>
        /// dpi and the refresh rate of currentResolution are fixed at 96 and 60 here.
        /// </summary>
        public static float dpi { get { return 96; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static int sleepTimeout { get; set; }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        /// <summary>
        /// Takes effect at once here, while Unity switches at the end of the frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        /// <summary>
        /// Derived from a SHA-1 of the machine name, so every process on one machine gets the same
        /// value.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        /// <summary>
        /// Settable here with a fixed default; read-only in Unity.
        /// </summary>
        public static int systemMemorySize { get; set; } = 8192;
    }

    /// <summary>The Java bridge exists only on Android; here each call does nothing.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T Get<T>(string fieldName) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    public static class GUILayout
    {
        public static void BeginArea(Rect area) { }
        public static void EndArea() { }
        public static void Label(string text) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } public string fileName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } public RequireComponent(Type a, Type b) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.Assertions
{
    /// <summary>
    /// Empty here, without the AreEqual, IsTrue and other checks of Unity's class.
    /// </summary>
    public static class Assert { }
}
