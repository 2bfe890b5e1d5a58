// Stand-in for the Unity engine (the player loop behind UnityEngine): plain, headless. The host (Player, tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host side of the engine stand-in: scenes, prefabs, resources and the frame loop.
    /// Frame order: input edges, fixed steps (FixedUpdate, physics contacts), Start, Update, invokes,
    /// coroutines, LateUpdate, end-of-frame coroutines, destroys, scene loads.
    /// </summary>
    public static class EngineHost
    {
        internal sealed class Invocation
        {
            public MonoBehaviour Target;
            public string Name;
            public double Time;
            public double Repeat;
            public bool Cancelled;
            public long Seq;
        }

        internal sealed class SceneEntry
        {
            public string Name;
            public Action Build;
        }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Component> s_components = new List<Component>();
        internal static readonly List<Object> s_pendingDestroys = new List<Object>();
        internal static readonly List<KeyValuePair<Object, double>> s_delayedDestroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Invocation> s_invokes = new List<Invocation>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<SceneEntry> s_scenes = new List<SceneEntry>();
        internal static readonly List<AsyncOperation> s_asyncLoads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, List<Object>> s_resources = new Dictionary<string, List<Object>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static double s_time, s_fixedTime;
        internal static float s_deltaTime, s_unscaledDeltaTime, s_timeScale = 1f, s_fixedDeltaTime = 0.02f;
        internal static int s_frameCount;
        internal static long s_seq;
        internal static bool s_inFixedStep, s_building;
        internal static int s_activeScene = -1, s_pendingLoad = -1;
        internal static bool s_quit;

        /// <summary>Exceptions thrown by the game's messages, invokes and coroutines (each is also printed).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static bool Quit { get { return s_quit; } }

        /// <summary>Destroys everything and clears scenes, prefabs, resources, time, input and the stand-ins' statics (each ResetState()).</summary>
        public static void Reset()
        {
            foreach (var go in s_objects.ToArray()) MarkDestroyed(go);
            s_objects.Clear();
            s_components.Clear();
            s_pendingDestroys.Clear();
            s_delayedDestroys.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_scenes.Clear();
            s_asyncLoads.Clear();
            s_resources.Clear();
            Physics.s_contacts.Clear();
            s_time = s_fixedTime = 0;
            s_deltaTime = s_unscaledDeltaTime = 0f;
            s_timeScale = 1f;
            s_fixedDeltaTime = 0.02f;
            s_frameCount = 0;
            s_inFixedStep = s_building = false;
            s_activeScene = s_pendingLoad = -1;
            s_quit = false;
            Errors.Clear();
            Input.Reset();
            foreach (var hook in ResetHooks()) hook.Invoke(null, null);
        }

        static List<MethodInfo> s_resetHooks;

        /// <summary>Every static parameterless ResetState() (any visibility) of the stand-ins: their statics are cleared on Reset.</summary>
        static List<MethodInfo> ResetHooks()
        {
            if (s_resetHooks != null) return s_resetHooks;
            s_resetHooks = new List<MethodInfo>();
            foreach (var t in typeof(EngineHost).Assembly.GetTypes())
            {
                if (t.IsGenericTypeDefinition) continue;
                var m = t.GetMethod("ResetState", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) s_resetHooks.Add(m);
            }
            return s_resetHooks;
        }

        /// <summary>Adds a scene; its build index is the registration order. build creates its objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_scenes.Add(new SceneEntry { Name = name, Build = build });
        }

        /// <summary>SceneManager.LoadScene(name), performed at once.</summary>
        public static void LoadFirstScene(string name)
        {
            int index = SceneIndex(name);
            if (index < 0) throw new ArgumentException("no scene " + name);
            s_pendingLoad = -1;
            s_asyncLoads.Clear();
            LoadSceneNow(index);
        }

        /// <summary>An asset root: never live, gets no messages; objects parented under it are assets too.</summary>
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name, false);
            go.m_asset = true;
            return go;
        }

        /// <summary>Resources.LoadAll(path) serves the assets registered under that path (one of the same name and type is replaced).</summary>
        public static void RegisterResource(string path, Object asset)
        {
            path = path.Trim('/');
            List<Object> list;
            if (!s_resources.TryGetValue(path, out list)) s_resources[path] = list = new List<Object>();
            list.RemoveAll(o => ReferenceEquals(o, asset) || (o.name == asset.name && o.GetType() == asset.GetType()));
            list.Add(asset);
        }

        /// <summary>Runs frames for that many seconds (60 a second).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames && !s_quit; i++) Frame();
        }

        /// <summary>One frame of 1/60 s (scaled by Time.timeScale).</summary>
        public static void Frame()
        {
            s_frameCount++;
            // Every frame lasts exactly 1/60 s of unscaled time, unlike Unity, which measures each
            // frame's real duration. At timeScale 0.5, deltaTime is 1/120 s.
            s_unscaledDeltaTime = 1f / 60f;
            s_deltaTime = s_unscaledDeltaTime * s_timeScale;
            s_time += s_deltaTime;
            Input.BeginFrame();

            // Catch-up steps are not capped. At timeScale 3 a frame adds 0.05 s, giving two or
            // three 0.02 s steps, and a larger scale gives more. Unity instead limits how much
            // time a frame may catch up by Time.maximumDeltaTime.
            while (s_fixedTime + s_fixedDeltaTime <= s_time + 1e-6)
            {
                s_fixedTime += s_fixedDeltaTime;
                s_inFixedStep = true;
                try
                {
                    RunStarts();
                    foreach (var c in Snapshot()) if (IsRunning(c)) Message(c, "FixedUpdate");
                    Physics.Step();
                }
                finally { s_inFixedStep = false; }
                ProcessDestroys();
            }

            RunStarts();
            foreach (var c in Snapshot()) if (IsRunning(c)) Message(c, "Update");
            RunInvokes();
            RunCoroutines(0);
            foreach (var c in Snapshot()) if (IsRunning(c)) Message(c, "LateUpdate");
            RunCoroutines(1);
            ProcessDestroys();
            ProcessSceneLoads();
            Input.EndFrame();
        }

        // ---- lifecycle ----
        static Component[] Snapshot() { return s_components.ToArray(); }

        static bool IsEnabled(Component c)
        {
            var b = c as Behaviour;
            return ReferenceEquals(b, null) || b.m_enabled;
        }

        static bool IsRunning(Component c)
        {
            return !c.m_destroyed && c.m_started && c.m_awoken && IsEnabled(c) && c.m_gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            foreach (var c in Snapshot())
            {
                if (c.m_started || c.m_destroyed || !c.m_awoken || !IsEnabled(c) || !c.m_gameObject.activeInHierarchy) continue;
                c.m_started = true;
                var m = FindMethod(c.GetType(), "Start", 0);
                if (m == null) continue;
                var routine = Call(c, m, null) as IEnumerator;
                var mb = c as MonoBehaviour;
                if (routine != null && !ReferenceEquals(mb, null) && !mb.m_destroyed) StartCoroutine(mb, routine);
            }
        }

        /// <summary>Awake (once) then OnEnable when enabled, on an active live object; held back while a scene builds.</summary>
        internal static void ActivateComponent(Component c)
        {
            if (s_building || c.m_destroyed || c.m_gameObject.m_asset) return;
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Message(c, "Awake");
                if (c.m_destroyed || !c.m_gameObject.activeInHierarchy) return;
            }
            if (!c.m_enabledCalled && IsEnabled(c))
            {
                c.m_enabledCalled = true;
                Message(c, "OnEnable");
            }
        }

        internal static void DeactivateComponent(Component c)
        {
            if (!c.m_enabledCalled) return;
            c.m_enabledCalled = false;
            Message(c, "OnDisable");
        }

        /// <summary>The object's active-in-hierarchy changed: activate or deactivate its subtree.</summary>
        internal static void Propagate(GameObject go, bool active)
        {
            if (go.m_asset || go.m_destroyed) return;
            if (!active)
            {
                foreach (var c in go.m_components.ToArray())
                {
                    DeactivateComponent(c);
                    var mb = c as MonoBehaviour;
                    if (!ReferenceEquals(mb, null)) mb.StopAllCoroutines();
                }
            }
            else
            {
                foreach (var c in go.m_components.ToArray())
                {
                    if (!go.activeInHierarchy) return;
                    ActivateComponent(c);
                }
            }
            foreach (var child in go.m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf && go.activeInHierarchy == active) Propagate(child.m_gameObject, active);
        }

        /// <summary>The object and its subtree become assets: out of the live lists.</summary>
        internal static void MakeAsset(GameObject go)
        {
            go.m_asset = true;
            s_objects.Remove(go);
            foreach (var c in go.m_components) s_components.Remove(c);
            foreach (var child in go.m_transform.m_children) MakeAsset(child.m_gameObject);
        }

        // ---- destroy ----
        static void ProcessDestroys()
        {
            for (int i = 0; i < s_delayedDestroys.Count; i++)
            {
                if (s_delayedDestroys[i].Value > s_time) continue;
                var o = s_delayedDestroys[i].Key;
                s_delayedDestroys.RemoveAt(i--);
                if (!s_pendingDestroys.Contains(o)) s_pendingDestroys.Add(o);
            }
            while (s_pendingDestroys.Count > 0)
            {
                var o = s_pendingDestroys[0];
                s_pendingDestroys.RemoveAt(0);
                DestroyNow(o);
            }
        }

        /// <summary>OnDisable and OnDestroy, then the object (and, for a GameObject, its subtree) turns null.</summary>
        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            var go = o as GameObject;
            if (!ReferenceEquals(go, null))
            {
                if (!go.m_asset)
                {
                    SendDestroyMessages(go);
                    if (go.m_destroyed) return;
                }
                var parent = go.m_transform.m_parent;
                if (parent != null) parent.m_children.Remove(go.m_transform);
                MarkDestroyed(go);
                return;
            }
            var c = o as Component;
            if (!ReferenceEquals(c, null))
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                if (!c.m_gameObject.m_asset)
                {
                    DeactivateComponent(c);
                    if (c.m_awoken) Message(c, "OnDestroy");
                }
                c.m_gameObject.m_components.Remove(c);
                MarkComponentDestroyed(c);
                return;
            }
            o.m_destroyed = true;
        }

        static void SendDestroyMessages(GameObject go)
        {
            foreach (var c in go.m_components.ToArray()) DeactivateComponent(c);
            foreach (var c in go.m_components.ToArray())
                if (c.m_awoken && !c.m_destroyed) Message(c, "OnDestroy");
            foreach (var child in go.m_transform.m_children.ToArray()) SendDestroyMessages(child.m_gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var child in go.m_transform.m_children.ToArray()) MarkDestroyed(child.m_gameObject);
            foreach (var c in go.m_components) MarkComponentDestroyed(c);
            go.m_destroyed = true;
            s_objects.Remove(go);
        }

        static void MarkComponentDestroyed(Component c)
        {
            c.m_destroyed = true;
            s_components.Remove(c);
            var mb = c as MonoBehaviour;
            if (ReferenceEquals(mb, null)) return;
            foreach (var i in s_invokes) if (ReferenceEquals(i.Target, mb)) i.Cancelled = true;
            foreach (var co in s_coroutines) if (ReferenceEquals(co.m_owner, mb)) co.Stop();
        }

        // ---- messages by name ----
        /// <summary>The most derived instance method of that name (private too) with at most maxParams (0 or 1) parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int maxParams = 1)
        {
            Dictionary<string, MethodInfo> cache;
            if (!s_methods.TryGetValue(type, out cache)) s_methods[type] = cache = new Dictionary<string, MethodInfo>();
            string key = maxParams == 0 ? name : name + "/1";
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= maxParams && !m.IsGenericMethodDefinition) { found = m; break; }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls the method, passing arg when it takes one; an exception is printed and kept in Errors.</summary>
        internal static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                LogException(e);
            }
            return null;
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            // Only the type and message are printed unless GAME_STACKTRACE is set, unlike Unity,
            // which logs every exception with its stack trace.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
            if (Environment.GetEnvironmentVariable("GAME_STACKTRACE") != null) Console.WriteLine(e.StackTrace);
        }

        /// <summary>A message by name: the lifecycle ones take no argument, the others (contacts, SendMessage) may take arg.</summary>
        internal static bool Message(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return false;
            Call(c, m, arg);
            return true;
        }

        /// <summary>Calls the method on every component of an active object that has it; true when one had.</summary>
        internal static bool SendToObject(GameObject go, string name, object arg)
        {
            if (Object.IsNull(go) || go.m_asset || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (var c in go.m_components.ToArray())
                if (!c.m_destroyed) received |= Message(c, name, arg);
            return received;
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
        {
            s_invokes.Add(new Invocation { Target = target, Name = name, Time = s_time + Math.Max(0f, time), Repeat = repeat, Seq = ++s_seq });
        }

        static void RunInvokes()
        {
            foreach (var i in s_invokes.ToArray())
            {
                if (i.Cancelled || i.Time > s_time + 1e-6) continue;
                if (i.Target.m_destroyed) { i.Cancelled = true; continue; }
                // Like the engine's delayed calls: coroutines waiting for seconds that fell due first (or at once, set earlier) go first.
                foreach (var co in s_coroutines.ToArray())
                    if (!co.m_done && co.m_wait is WaitForSeconds && co.IsReady(0) && (co.m_waitUntil < i.Time || co.m_waitUntil == i.Time && co.m_seq < i.Seq)) co.Step();
                if (i.Repeat > 0) { i.Time += i.Repeat; i.Seq = ++s_seq; }
                else i.Cancelled = true;
                var m = FindMethod(i.Target.GetType(), i.Name, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + i.Target.GetType().Name + "." + i.Name + " couldn't be called.");
                    i.Cancelled = true;
                }
                else Call(i.Target, m, null);
            }
            s_invokes.RemoveAll(i => i.Cancelled);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy || owner.m_gameObject.m_asset)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner };
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            co.Step();
            return co;
        }

        /// <summary>phase 0: after Update; 1: end of frame.</summary>
        static void RunCoroutines(int phase)
        {
            foreach (var co in s_coroutines.ToArray())
                if (!co.m_done && co.IsReady(phase)) co.Step();
            s_coroutines.RemoveAll(co => co.m_done);
        }

        // ---- scenes ----
        internal static int SceneIndex(string name)
        {
            for (int i = 0; i < s_scenes.Count; i++) if (s_scenes[i].Name == name) return i;
            return -1;
        }

        static void ProcessSceneLoads()
        {
            if (s_pendingLoad >= 0)
            {
                int index = s_pendingLoad;
                s_pendingLoad = -1;
                LoadSceneNow(index);
                return;
            }
            foreach (var op in s_asyncLoads.ToArray())
            {
                // One end-of-frame pass raises a queued load to 0.9 and a later pass activates it
                // when allowed. A load therefore takes about two frames whatever the scene's size,
                // unlike Unity, where loading takes real time. A pending LoadScene is handled
                // first and returns, so async loads do not advance in that frame.
                if (op.m_progress < 0.9f) op.m_progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    s_asyncLoads.Remove(op);
                    LoadSceneNow(op.m_sceneIndex);
                    op.Finish();
                    return;
                }
            }
        }

        /// <summary>Destroys the scene's objects (not DontDestroyOnLoad ones) and builds the new one; then Awake/OnEnable in creation order.</summary>
        internal static void LoadSceneNow(int index)
        {
            foreach (var go in s_objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
            s_pendingDestroys.RemoveAll(o => o.m_destroyed);
            s_delayedDestroys.RemoveAll(p => p.Key.m_destroyed);
            s_activeScene = index;
            s_building = true;
            try { s_scenes[index].Build(); }
            catch (Exception e) { LogException(e); }
            finally { s_building = false; }
            // Awake and OnEnable run only after the whole scene is built, component by component
            // in creation order. This is a fixed order, unlike Unity, which does not guarantee the
            // order between objects.
            foreach (var c in Snapshot())
                if (!c.m_destroyed && c.m_gameObject.activeInHierarchy) ActivateComponent(c);
        }
    }
}
