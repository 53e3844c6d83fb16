// Stand-in for the Unity engine (not the engine): time, input fed by the host, the application,
// logging, PlayerPrefs kept in a file, asynchronous loads and web requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }

        /// <summary>0 stops game time: waits, Invokes and delayed destroys stand still.</summary>
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

        internal static void Advance(float step)
        {
            deltaTime = step * scale;
            time += deltaTime;
        }

        internal static void Reset() { time = 0f; deltaTime = 0f; scale = 1f; }
    }

    public enum KeyCode { Escape, Mouse0 }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        static HashSet<string> buttons = new HashSet<string>(), nextButtons = new HashSet<string>();
        static readonly List<string> joysticks = new List<string>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
        public static string[] GetJoystickNames() { return joysticks.ToArray(); }

        /// <summary>Host: the key goes down in the next frame and up in the frame after.</summary>
        public static void PressKey(KeyCode key) { nextDown.Add(key); }

        /// <summary>Host: the button is down in the next frame.</summary>
        public static void PressButton(string buttonName) { nextButtons.Add(buttonName); }

        /// <summary>Host: connects (a name) or disconnects (null) the gamepad.</summary>
        public static void SetJoystick(string joystickName)
        {
            joysticks.Clear();
            if (!string.IsNullOrEmpty(joystickName)) joysticks.Add(joystickName);
        }

        internal static void BeginFrame()
        {
            up = nextUp;
            down = nextDown;
            nextUp = new HashSet<KeyCode>(down);
            nextDown = new HashSet<KeyCode>();
            buttons = nextButtons;
            nextButtons = new HashSet<string>();
        }

        internal static void Reset()
        {
            down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); buttons.Clear(); nextButtons.Clear();
            joysticks.Clear();
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static bool isEditor { get { return false; } }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>Loads the build index at the end of this frame.</summary>
        public static void LoadLevel(int index) { EngineHost.RequestLoad(index); }

        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.RequestLoadAsync(index); }

        public static void OpenURL(string url)
        {
            // No browser opens here: the URL is only recorded for the host and logged, while Unity
            // hands it to the operating system.
            EngineHost.OpenedUrls.Add(url);
            Debug.Log("[OpenURL] " + url);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            PlayerPrefs.Save();
            Debug.Log("[Quit]");
        }
    }

    public sealed class AsyncOperation
    {
        internal int buildIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.NeverSleep;
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log(message == null ? "Null" : message.ToString(), false); }
        public static void LogError(object message) { EngineHost.Log(message == null ? "Null" : message.ToString(), true); }
        public static void print(object message) { Log(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DebugBreak() { }
    }

    /// <summary>A real store of ints, floats and strings, read from and saved to the file that the
    /// environment variable PLAYERPREFS_FILE names (default: PlayerPrefs.prefs in the working folder).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool loaded;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs"; } }

        internal static void Load()
        {
            values.Clear();
            loaded = true;
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                else values[key] = v;
            }
        }

        static Dictionary<string, object> Store { get { if (!loaded) Load(); return values; } }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Store.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value))));
        }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { Store.Remove(key); }
        public static void SetInt(string key, int value) { Store[key] = value; }
        public static void SetFloat(string key, float value) { Store[key] = value; }
        public static void SetString(string key, string value) { Store[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return Store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        /// <summary>Host: every key and value, for display.</summary>
        public static IEnumerable<string> Describe()
        {
            return Store.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + " = " + kv.Value);
        }
    }

    /// <summary>A GET request; isDone turns true when it has an answer or an error.</summary>
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        /// <summary>
        /// Only the request task is kept, with no text or bytes as on Unity's WWW, so the body of
        /// the answer is never read.
        /// </summary>
        readonly Task<HttpResponseMessage> request;

        public WWW(string url)
        {
            request = client.GetAsync(url);
        }

        public bool isDone { get { return request.IsCompleted; } }

        public string error
        {
            get
            {
                if (!request.IsCompleted) return null;
                if (request.IsFaulted || request.IsCanceled)
                    return request.Exception != null ? request.Exception.GetBaseException().Message : "canceled";
                return request.Result.IsSuccessStatusCode ? null : ((int)request.Result.StatusCode).ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
