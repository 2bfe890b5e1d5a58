// Stand-in for the Unity engine (Object.Instantiate's copying): plain, headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate: clones a whole hierarchy by reflection. Each component is a new instance of its type with
    /// the serialized fields copied: for the game's types public and [SerializeField] fields (not [NonSerialized],
    /// only serializable kinds); for the stand-ins' own types every field. Object references into the cloned
    /// hierarchy point to the clones, other Object references are kept; arrays, lists, dictionaries and
    /// [Serializable] (or stand-in) class instances are copied deep; delegates bound to cloned objects are rebound.
    /// </summary>
    internal static class Cloner
    {
        static readonly Assembly s_stubs = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var srcGo = original as GameObject;
            if (ReferenceEquals(srcGo, null) && original is Component) srcGo = ((Component)original).gameObject;
            if (ReferenceEquals(srcGo, null))
            {
                var copy = (Object)NewInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var gos = new List<GameObject>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(srcGo, map, gos, pairs);
            root.name = srcGo.name + "(Clone)";
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);

            var t = root.m_transform;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent != null && worldStays)
            {
                var src = srcGo.m_transform;
                t.position = src.position;
                t.rotation = src.rotation;
            }

            if (parent != null && parent.m_gameObject.m_asset)
            {
                foreach (var go in gos) go.m_asset = true;
            }
            else
            {
                foreach (var go in gos)
                {
                    EngineHost.s_objects.Add(go);
                    EngineHost.s_components.AddRange(go.m_components);
                }
                if (root.activeInHierarchy) EngineHost.Propagate(root, true);
            }
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<GameObject> gos, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, false);
            gos.Add(go);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            var st = src.m_transform;
            if (st is RectTransform) go.AddComponent(typeof(RectTransform));
            var t = go.m_transform;
            t.m_localPosition = st.m_localPosition;
            t.m_localRotation = st.m_localRotation;
            t.m_localScale = st.m_localScale;
            var srt = st as RectTransform;
            if (srt != null)
            {
                var rt = (RectTransform)t;
                rt.offsetMax = srt.offsetMax;
            }
            map[src] = go;
            map[st] = t;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)NewInstance(c.GetType());
                copy.m_gameObject = go;
                var b = c as Behaviour;
                if (b != null) ((Behaviour)copy).m_enabled = b.m_enabled;
                go.m_components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in st.m_children)
            {
                if (child.m_gameObject.m_destroyed) continue;
                var cc = CloneTree(child.m_gameObject, map, gos, pairs);
                cc.m_transform.m_parent = t;
                t.m_children.Add(cc.m_transform);
            }
            return go;
        }

        static object NewInstance(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        static bool IsSerializableType(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

        static bool IsCore(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && !IsCore(t); t = t.BaseType)
            {
                bool stub = t.Assembly == s_stubs;
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Public or [SerializeField] readonly fields pass this test and are copied,
                    // unlike Unity, which does not serialize readonly fields.
                    if (!stub && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        /// <summary>The kinds of field the engine serializes for the game's types.</summary>
        static bool Serializable(Type t)
        {
            // Any struct counts as serializable here. Because the check recurses, List<List<int>>
            // and int[][] pass too. Unity differs on both: it needs [Serializable] on custom
            // structs and does not serialize nested arrays or lists.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
            return t.IsClass && (IsSerializableType(t) || t.Assembly == s_stubs);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Object || v is string) return v;
            var t = v.GetType();
            if (t.IsValueType || t.IsPointer) return v;
            if (v is Delegate) return Rebind((Delegate)v, map);
            if (v is Array)
            {
                var a = (Array)v;
                if (a.Rank != 1) return v;
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = copy;
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (var item in (IList)v) list.Add(CopyValue(item, map));
                return list;
            }
            if (v is IDictionary && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var dict = (IDictionary)Activator.CreateInstance(t);
                map[v] = dict;
                foreach (DictionaryEntry e in (IDictionary)v) dict[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                return dict;
            }
            if (IsSerializableType(t) && t.Assembly != s_stubs && t.Assembly != typeof(object).Assembly)
            {
                var copy = NewInstance(t);
                // The copy is registered before its fields are copied. That way, two fields
                // holding the same [Serializable] object share one copy and cycles close. Unity's
                // plain serialization differs: it stores such objects by value, so shared ones
                // become separate copies.
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            if (t.Assembly == s_stubs)
            {
                var copy = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (var part in d.GetInvocationList())
            {
                var p = part;
                object target;
                if (part.Target != null && map.TryGetValue(part.Target, out target) && !ReferenceEquals(target, part.Target))
                    p = Delegate.CreateDelegate(part.GetType(), target, part.Method, false) ?? part;
                result = Delegate.Combine(result, p);
            }
            return result;
        }
    }
}
