// Stand-in for the Unity engine (UnityEngine.Object): plain, headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns: name, fake null once destroyed, Instantiate, Destroy, Find.</summary>
    public class Object
    {
        static int s_nextId = 1;
        internal int m_id = s_nextId++;
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return m_id; }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (other == null) return m_destroyed;
            var o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode() { return m_id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, true, position, rotation); }

        // ---- Destroy ----
        /// <summary>Destroyed at the end of the frame (OnDisable, OnDestroy); the reference turns null then.</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) EngineHost.s_delayedDestroys.Add(new KeyValuePair<Object, double>(obj, EngineHost.s_time + t));
            else if (!EngineHost.s_pendingDestroys.Contains(obj)) EngineHost.s_pendingDestroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        /// <summary>Keeps the object's root through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).gameObject;
            if (IsNull(go)) return;
            // The root of a child object is marked here, whereas Unity applies DontDestroyOnLoad
            // only to root objects and warns, doing nothing, when given a child.
            go.transform.root.gameObject.m_dontDestroy = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType(typeof(T), false);
            return all.Count > 0 ? (T)all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var all = FindObjectsOfType(typeof(T), includeInactive);
            var result = new T[all.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)all[i];
            return result;
        }

        /// <summary>Live (non-asset) objects of that type on active objects, in creation order.</summary>
        internal static List<Object> FindObjectsOfType(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                foreach (var go in EngineHost.s_objects.ToArray())
                    if (!go.m_destroyed && (includeInactive || go.activeInHierarchy)) result.Add(go);
                if (type == typeof(GameObject)) return result;
            }
            foreach (var c in EngineHost.s_components.ToArray())
                if (!c.m_destroyed && type.IsInstanceOfType(c) && (includeInactive || c.gameObject.activeInHierarchy)) result.Add(c);
            return result;
        }
    }

    /// <summary>An asset holding data.</summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>A text file asset (Resources.Load).</summary>
    public class TextAsset : Object
    {
        readonly string m_text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_text = text ?? ""; }
        public string text { get { return m_text; } }
        public override string ToString() { return m_text; }
    }
}
