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
        static void Print(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        static string Format(string format, object[] args) { return string.Format(CultureInfo.InvariantCulture, format, args); }

        public static void Log(object message) { Print(message); }
        /// <summary>
        /// LogWarning and LogError print the same plain line as Log here, with no severity and no
        /// stack trace, unlike Unity, which records each message with its log type.
        /// </summary>
        public static void LogWarning(object message) { Print(message); }
        public static void LogError(object message) { Print(message); }
        public static void LogFormat(string format, params object[] args) { Print(Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Print(Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Print(Format(format, args)); }
    }

    public static class Application
    {
        /// <summary>GAME_DATA_PATH, else the user's local data folder /game; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                // The path comes from GAME_DATA_PATH or a fixed game folder under local
                // application data, unlike Unity, whose path depends on the platform and the
                // project's settings.
                var path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// A fixed string, unlike Unity, which returns the version set in the project's Player
        /// Settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        /// <summary>Sets EngineHost.Quit; the host stops.</summary>
        public static void Quit() { EngineHost.s_quit = true; }

        /// <summary>
        /// Only prints the URL, unlike Unity, which asks the platform to open it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    /// <summary>Engine time: a frame is 1/60 s scaled by timeScale; fixed steps every 0.02 s.</summary>
    public static class Time
    {
        public static float time { get { return (float)(EngineHost.s_inFixedStep ? EngineHost.s_fixedTime : EngineHost.s_time); } }
        public static float deltaTime { get { return EngineHost.s_inFixedStep ? EngineHost.s_fixedDeltaTime : EngineHost.s_deltaTime; } }
        public static float unscaledDeltaTime { get { return EngineHost.s_unscaledDeltaTime; } }

        public static float timeScale
        {
            get { return EngineHost.s_timeScale; }
            set { EngineHost.s_timeScale = Math.Max(0f, value); }
        }
    }

    /// <summary>1080 x 1920.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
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

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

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
