// Stand-in for UnityEngine (Unity engine): Time, Debug, Application, Screen, Input, SystemInfo, PlayerPrefs, Resources, yield instructions, enums and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// fixedTime and fixedUnscaledTime just mirror time and unscaledTime here; in Unity they
        /// hold the time of the latest fixed update, which usually lags time within a frame.
        /// </summary>
        public static float fixedTime => time;
        public static float fixedUnscaledTime => unscaledTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int captureFramerate { get; set; }
    }

    public static class Debug
    {
        /// <summary>
        /// This is fixed to true; in Unity it is false in a player built without the development
        /// option.
        /// </summary>
        public static bool isDebugBuild => true;
        public static bool developerConsoleVisible { get; set; }
        /// <summary>
        /// Every log level goes to standard output as one line with a Warning:, Error: or
        /// Exception: prefix, and the context object is ignored; Unity uses context to highlight an
        /// object in the editor.
        /// </summary>
        static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            if (exception == null) { Write("Exception: ", "null"); return; }
            string where = "";
            if (exception.StackTrace != null)
            {
                foreach (var line in exception.StackTrace.Split('\n'))
                {
                    var l = line.Trim();
                    if (l.Length > 0) { where = " | " + l; break; }
                }
            }
            Write("Exception: ", exception.GetType().FullName + ": " + exception.Message + where);
            // Only the first non-blank stack line is appended, unless GAME_LOG_STACK is 1, which
            // also prints the whole exception.
            if (Environment.GetEnvironmentVariable("GAME_LOG_STACK") == "1") Console.Out.WriteLine(exception.ToString());
        }
        /// <summary>
        /// A failed assertion prints an ordinary Error line here, whereas Unity logs it as
        /// LogType.Assert and compiles Debug.Assert calls out of builds without UNITY_ASSERTIONS.
        /// </summary>
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
        public static void Assert(bool condition, string message) { if (!condition) LogError(message); }
        public static void Assert(bool condition, object message, Object context) { if (!condition) LogError(message); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) LogError(string.Format(format, args)); }
        /// <summary>
        /// Break and the DrawLine and DrawRay overloads do nothing here; Unity pauses the editor or
        /// draws lines in the Scene view.
        /// </summary>
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
        WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
    }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
        Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
        Hungarian = 18, Hugarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24,
        Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31,
        Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39,
        ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        /// <summary>
        /// The Application values are fixed to describe an Android handheld player, whatever
        /// machine the code runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static bool isConsolePlatform => false;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";
        public static string identifier => "com.example.tictactoe";
        public static string bundleIdentifier => identifier;
        public static string productName => "TicTacToe";
        public static string companyName => "Example";
        public static string unityVersion => "2019.4.0f1";
        public static string installerName => "com.android.vending";
        // the setting GAME_OFFLINE=1 stands for a device with no connection
        public static NetworkReachability internetReachability => Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
            ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string persistentDataPath => PlayerPrefs.DataDir;
        public static string temporaryCachePath => Path.Combine(PlayerPrefs.DataDir, "cache");
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(Engine.ResourcesRoot ?? AppContext.BaseDirectory, "StreamingAssets");
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        /// <summary>
        /// OpenURL only prints the address. Quit prints a line, ignores any exit code and hands off
        /// to Engine.Quit.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
        public static void Quit() { Console.Out.WriteLine("Application.Quit"); Engine.Quit(); }
        public static void Quit(int exitCode) => Quit();
        [Obsolete] public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        [Obsolete] public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        /// <summary>
        /// This is always true, without checking that a scene of that name exists.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) => true;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height start at a fixed portrait 1080 by 1920 and change only through
        /// SetResolution, which here ignores the preferred refresh rate. currentResolution always
        /// reports 60 Hz.
        /// </summary>
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi => 320f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// All SystemInfo values are constants, not read from the device.
        /// </summary>
        public static string operatingSystem => "Android OS 9 / API-28";
        public static string deviceUniqueIdentifier => "5f1d2c3b4a596877";
        public static string deviceModel => "Generic Android Phone";
        public static string deviceName => "android";
        public static DeviceType deviceType => DeviceType.Handheld;
        public static int systemMemorySize => 4096;
        public static int graphicsMemorySize => 1024;
        public static int processorCount => 8;
        public static string processorType => "ARM64";
        public static string graphicsDeviceName => "Generic GPU";
        public static bool supportsVibration => true;
        public static bool supportsAccelerometer => true;
        public static bool supportsGyroscope => false;
        public static bool supportsLocationService => false;
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float radius { get; set; }
        public TouchType type { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Frame = new HashSet<KeyCode>();

        // a tap (Engine.Tap): the left button goes down and up at that screen point during the next frame, unless a scene loads first
        internal static Vector3 s_MousePosition;
        internal static bool s_PendingTap, s_FrameTap;
        internal static int s_TapSceneLoads;

        public static Vector3 mousePosition => s_MousePosition;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static bool mousePresent => false;
        /// <summary>
        /// Only button 0 is ever reported, and GetMouseButton, GetMouseButtonDown and
        /// GetMouseButtonUp are all true in the same tap frame; in Unity down and up normally fall
        /// on different frames. GetKey, GetKeyDown and GetKeyUp act the same way for keys.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && s_FrameTap;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_FrameTap;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_FrameTap;
        public static bool GetKey(KeyCode key) => s_Frame.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Frame.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Frame.Contains(key);
        public static bool GetKey(string name) => TryKey(name, out var k) && GetKey(k);
        public static bool GetKeyDown(string name) => TryKey(name, out var k) && GetKeyDown(k);
        public static bool GetKeyUp(string name) => TryKey(name, out var k) && GetKeyUp(k);
        /// <summary>
        /// Key names are parsed as KeyCode enum names with spaces removed and case ignored. So
        /// "left shift" gives LeftShift, but "1" parses as the number 1 rather than Alpha1 as in
        /// Unity. An unknown name returns false, where Unity throws.
        /// </summary>
        static bool TryKey(string name, out KeyCode k) => Enum.TryParse(name?.Replace(" ", ""), true, out k);
        /// <summary>
        /// Only the Cancel button is mapped, to Escape; any other name gives false, whereas Unity
        /// throws for a button not set up in the input manager.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Cancel" && s_Frame.Contains(KeyCode.Escape);
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName);
        public static bool GetButtonUp(string buttonName) => GetButton(buttonName);
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;
        public static bool anyKey => s_Frame.Count > 0;
        public static bool anyKeyDown => s_Frame.Count > 0;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static bool touchSupported => true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration => Vector3.zero;
        public static string inputString => "";
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static void ResetInputAxes() { s_Frame.Clear(); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39, LeftParen = 40,
        RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263,
        Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
        KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        F13 = 294, F14 = 295, F15 = 296,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311,
        RightWindows = 312, AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        /// <summary>
        /// Saved data lives under GAME_DATA_DIR, or under .gamedata relative to the working
        /// directory when that is unset, and the folder is created on each access.
        /// persistentDataPath and temporaryCachePath are built from it.
        /// </summary>
        internal static string DataDir
        {
            get
            {
                var d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(d)) d = ".gamedata";
                d = Path.GetFullPath(d);
                Directory.CreateDirectory(d);
                return d;
            }
        }
        static string FilePath => Path.Combine(DataDir, "prefs.json");

        static Dictionary<string, object> Values { get { if (s_Values == null) Reload(); return s_Values; } }

        /// <summary>
        /// Preferences are read from prefs.json on first use: the ints, floats and strings sections
        /// restore each value with its type. A file that cannot be parsed leaves the set empty and
        /// logs a warning.
        /// </summary>
        internal static void Reload()
        {
            s_Values = new Dictionary<string, object>();
            try
            {
                if (!File.Exists(FilePath)) return;
                using (var doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                {
                    foreach (var section in doc.RootElement.EnumerateObject())
                        foreach (var p in section.Value.EnumerateObject())
                        {
                            if (section.Name == "ints") s_Values[p.Name] = p.Value.GetInt32();
                            else if (section.Name == "floats") s_Values[p.Name] = p.Value.GetSingle();
                            else s_Values[p.Name] = p.Value.GetString();
                        }
                }
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message); }
        }

        /// <summary>
        /// Set and Delete calls change only memory; nothing reaches disk until Save rewrites the
        /// whole file, with keys in ordinal order within each section.
        /// </summary>
        public static void Save()
        {
            var ints = new SortedDictionary<string, int>(StringComparer.Ordinal);
            var floats = new SortedDictionary<string, float>(StringComparer.Ordinal);
            var strings = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (var kv in Values)
            {
                if (kv.Value is int i) ints[kv.Key] = i;
                else if (kv.Value is float f) floats[kv.Key] = f;
                else strings[kv.Key] = (string)kv.Value;
            }
            var json = JsonSerializer.Serialize(new Dictionary<string, object> { { "ints", ints }, { "floats", floats }, { "strings", strings } },
                new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(FilePath, json);
        }

        public static bool HasKey(string key) => key != null && Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (key != null) Values.Remove(key); }
        public static void DeleteAll() => Values.Clear();
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => key != null && Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => key != null && Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => key != null && Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    // ---- yield instructions ----
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal int m_Mode;            // 0 next frame, 1 scaled time, 2 end of frame, 3 wait on a predicate
        internal int m_Frame;
        internal float m_Until;
        internal Func<bool> m_Ready;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_Until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_Until < 0f) m_Until = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_Until - 0.0001f;
                if (!wait) m_Until = -1f;
                return wait;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value?.Invoke(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }
        internal void SetDone()
        {
            if (isDone) return;
            isDone = true; progress = 1f;
            var c = m_Completed; m_Completed = null;
            try { c?.Invoke(this); } catch (Exception e) { Debug.LogException(e); }
        }
    }
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset => m_Asset;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] s_TextExtensions = { ".txt", ".json", ".xml", ".csv", ".bytes", ".html", ".htm", ".yaml", ".md", "" };

        internal static void ClearCache() => s_Cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + "|" + path;
            if (s_Cache.TryGetValue(key, out var cached) && cached) return cached;
            var result = LoadUncached(path, type);
            if (result != null) s_Cache[key] = result;
            return result;
        }

        /// <summary>
        /// Assets come from files under Engine.ResourcesRoot rather than from built asset data. A
        /// .prefab text is built into a GameObject, text files become TextAssets, and other types
        /// become blank placeholders.
        /// </summary>
        static Object LoadUncached(string path, Type type)
        {
            string root = Engine.ResourcesRoot ?? "";
            string full = Path.Combine(root, path);
            bool wantsObject = type == typeof(Object);
            if (wantsObject || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = LoadPrefab(path);
                if (go != null)
                {
                    if (wantsObject || type == typeof(GameObject)) return go;
                    return go.GetComponent(type);
                }
                if (!wantsObject) return null;
            }
            if (wantsObject || type == typeof(TextAsset))
            {
                foreach (var ext in s_TextExtensions)
                {
                    var f = full + ext;
                    if (File.Exists(f))
                    {
                        var bytes = File.ReadAllBytes(f);
                        return new TextAsset(System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'), bytes) { name = Path.GetFileName(path) };
                    }
                }
                // an image file: its texture (blank: nothing is drawn)
                if (wantsObject && (File.Exists(full + ".png") || File.Exists(full + ".jpg")))
                    return Engine.CreateBlankAsset(typeof(Texture2D), Path.GetFileName(path));
                return null;
            }
            // any other asset type: a blank placeholder (a ScriptableObject may take values from <path>.asset)
            var asset = Engine.CreateBlankAsset(type, Path.GetFileName(path));
            if (asset is ScriptableObject && File.Exists(full + ".asset"))
                Engine.ApplyValueLines(asset, File.ReadAllText(full + ".asset"), path + ".asset");
            return asset;
        }

        static GameObject LoadPrefab(string path)
        {
            string key = "prefab|" + path;
            if (s_Cache.TryGetValue(key, out var cached) && cached) return (GameObject)cached;
            var file = Path.Combine(Engine.ResourcesRoot ?? "", path + ".prefab");
            if (!File.Exists(file)) return null;
            var go = Engine.BuildFromSpec(Path.GetFileName(path), File.ReadAllText(file), false);
            s_Cache[key] = go;
            return go;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var list = new List<Object>();
            var dir = Path.Combine(Engine.ResourcesRoot ?? "", path);
            if (!Directory.Exists(dir)) return list.ToArray();
            var names = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var f in Directory.GetFiles(dir)) names.Add(Path.GetFileNameWithoutExtension(f));
            foreach (var n in names)
            {
                var o = Load(path.TrimEnd('/') + "/" + n, systemTypeInstance);
                if (o != null && systemTypeInstance.IsInstanceOfType(o)) list.Add(o);
            }
            return list.ToArray();
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // Loading happens synchronously, and the request is already done when returned; in
            // Unity the load finishes on a later frame.
            var r = new ResourceRequest { m_Asset = Load(path, type) };
            r.SetDone();
            return r;
        }
        /// <summary>
        /// Nothing is unloaded here: UnloadUnusedAssets returns an operation that is already done,
        /// UnloadAsset is empty, and the load cache keeps its entries.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.SetDone(); return op; }
        public static void UnloadAsset(Object assetToUnload) { }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min; public readonly float max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8f; } public SpaceAttribute(float height) { this.height = height; } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : PropertyAttribute { public readonly int lines; public MultilineAttribute() { lines = 3; } public MultilineAttribute(int lines) { this.lines = lines; } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : PropertyAttribute
    {
        public readonly int minLines; public readonly int maxLines;
        public TextAreaAttribute() { minLines = 3; maxLines = 3; }
        public TextAreaAttribute(int minLines, int maxLines) { this.minLines = minLines; this.maxLines = maxLines; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0; public Type m_Type1; public Type m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class SelectionBaseAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { componentMenu = menuName; }
        public AddComponentMenu(string menuName, int order) { componentMenu = menuName; componentOrder = order; }
        public string componentMenu { get; }
        public int componentOrder { get; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
        public ContextMenu(string itemName, bool isValidateFunction) { menuItem = itemName; }
    }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ContextMenuItemAttribute : PropertyAttribute
    {
        public readonly string name; public readonly string function;
        public ContextMenuItemAttribute(string name, string function) { this.name = name; this.function = function; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class DelayedAttribute : PropertyAttribute { }
    public enum RuntimeInitializeLoadType { AfterSceneLoad = 0, BeforeSceneLoad = 1, AfterAssembliesLoaded = 2, BeforeSplashScreen = 3, SubsystemRegistration = 4 }
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
        public RuntimeInitializeLoadType loadType { get; set; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; }
    }
}
