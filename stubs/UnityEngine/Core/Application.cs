// Stand-in for the Unity engine (UnityEngine.Debug, Application, Time, Screen, Resources): plain, headless.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>Each log call prints one line to standard output.</summary>
    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        static void Print(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        static string Format(string format, object[] args) { return string.Format(CultureInfo.InvariantCulture, format, args); }

        public static void Log(object message) { Print(message); }
        public static void Log(object message, Object context) { Print(message); }
        public static void LogWarning(object message) { Print(message); }
        public static void LogWarning(object message, Object context) { Print(message); }
        public static void LogError(object message) { Print(message); }
        public static void LogError(object message, Object context) { Print(message); }
        public static void LogFormat(string format, params object[] args) { Print(Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Print(Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Print(Format(format, args)); }
        public static void LogException(Exception exception) { Print(exception.GetType().Name + ": " + exception.Message); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        /// <summary>GAME_DATA_PATH, else the user's local data folder /game; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static string version { get { return "1.0"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Sets EngineHost.Quit; the host stops.</summary>
        public static void Quit() { EngineHost.s_quit = true; }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    /// <summary>Engine time: a frame is 1/60 s scaled by timeScale; fixed steps every fixedDeltaTime (0.02 s).</summary>
    public static class Time
    {
        public static float time { get { return (float)(EngineHost.s_inFixedStep ? EngineHost.s_fixedTime : EngineHost.s_time); } }
        public static float deltaTime { get { return EngineHost.s_inFixedStep ? EngineHost.s_fixedDeltaTime : EngineHost.s_deltaTime; } }
        public static float fixedTime { get { return (float)EngineHost.s_fixedTime; } }
        public static float fixedDeltaTime { get { return EngineHost.s_fixedDeltaTime; } set { EngineHost.s_fixedDeltaTime = Math.Max(0.0001f, value); } }
        public static float unscaledTime { get { return (float)EngineHost.s_unscaledTime; } }
        public static float unscaledDeltaTime { get { return EngineHost.s_unscaledDeltaTime; } }
        public static float smoothDeltaTime { get { return EngineHost.s_deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)EngineHost.s_unscaledTime; } }
        public static float timeSinceLevelLoad { get { return (float)(EngineHost.s_time - EngineHost.s_levelLoadTime); } }
        public static int frameCount { get { return EngineHost.s_frameCount; } }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float timeScale
        {
            get { return EngineHost.s_timeScale; }
            set { EngineHost.s_timeScale = Math.Max(0f, value); }
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    /// <summary>1080 x 1920 unless the host calls SetResolution.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static float dpi { get { return 420f; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset() { SetResolution(1080, 1920, true); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>LoadAll serves assets the host registered (EngineHost.RegisterResource); Load also reads Resources/PATH.* of the output as a TextAsset.</summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            foreach (var o in Registered(path))
            {
                var t = As(o, typeof(T)) as T;
                if (t != null) list.Add(t);
            }
            return list.ToArray();
        }

        public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var list = new List<Object>();
            foreach (var o in Registered(path))
            {
                var t = As(o, systemTypeInstance);
                if (t != null) list.Add(t);
            }
            return list.ToArray();
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            path = path.Trim('/');
            int slash = path.LastIndexOf('/');
            string folder = slash < 0 ? "" : path.Substring(0, slash), file = path.Substring(slash + 1);
            List<Object> list;
            if (EngineHost.s_resources.TryGetValue(path, out list) && list.Count > 0 && As(list[0], systemTypeInstance) != null) return As(list[0], systemTypeInstance);
            if (EngineHost.s_resources.TryGetValue(folder, out list))
                foreach (var o in list)
                    if (o.name == file && As(o, systemTypeInstance) != null) return As(o, systemTypeInstance);
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", folder);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(f) != file) continue;
                return new TextAsset(File.ReadAllText(f)) { name = file };
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }

        static IEnumerable<Object> Registered(string path)
        {
            path = path.Trim('/');
            foreach (var pair in EngineHost.s_resources)
                if (path.Length == 0 || pair.Key == path || pair.Key.StartsWith(path + "/"))
                    foreach (var o in pair.Value) yield return o;
        }

        static Object As(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            var go = o as GameObject;
            if (!ReferenceEquals(go, null) && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
    }
}
