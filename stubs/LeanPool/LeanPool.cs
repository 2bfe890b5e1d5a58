// Stand-in for Lean Pool (Lean.LeanPool): a working pool of inactive clones per prefab.
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    /// <summary>
    /// Spawn reuses an inactive clone of the prefab (or makes one with Instantiate), places and
    /// activates it, then sends it OnSpawn. Despawn sends OnDespawn, deactivates the clone and keeps it
    /// for the next Spawn of the same prefab. Clones destroyed meanwhile (e.g. with their scene) are
    /// skipped.
    /// </summary>
    public static class LeanPool
    {
        private static readonly Dictionary<GameObject, List<GameObject>> _free = new Dictionary<GameObject, List<GameObject>>();
        private static readonly Dictionary<GameObject, GameObject> _prefabOfClone = new Dictionary<GameObject, GameObject>();

        public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            if (prefab == null)
            {
                Debug.LogError("Attempting to spawn a null prefab");
                return null;
            }
            LeanPoolRunner.Ensure();

            GameObject clone = null;
            List<GameObject> free;
            if (_free.TryGetValue(prefab, out free))
            {
                while (free.Count > 0 && clone == null)
                {
                    clone = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }

            if (clone != null)
            {
                clone.transform.SetParent(parent);
                clone.transform.position = position;
                clone.transform.rotation = rotation;
                clone.SetActive(true);
            }
            else
            {
                clone = Object.Instantiate(prefab, position, rotation);
                if (parent != null) clone.transform.SetParent(parent);
                clone.SetActive(true);
            }

            if (_prefabOfClone.Count > 1000) Prune();
            _prefabOfClone[clone] = prefab;
            clone.SendMessage("OnSpawn", SendMessageOptions.DontRequireReceiver);
            return clone;
        }

        public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
        {
            if (prefab == null)
            {
                Debug.LogError("Attempting to spawn a null prefab");
                return null;
            }
            var clone = Spawn(prefab.gameObject, position, rotation, null);
            return clone.GetComponent<T>();
        }

        /// <summary>
        /// A clone the pool did not make is destroyed instead. With a delay the despawn happens
        /// that many (scaled) seconds later.
        /// </summary>
        public static void Despawn(GameObject clone, float delay = 0f)
        {
            if (clone == null) return;
            if (delay > 0f)
            {
                LeanPoolRunner.Ensure();
                LeanPoolRunner.Schedule(clone, delay);
                return;
            }

            GameObject prefab;
            if (!_prefabOfClone.TryGetValue(clone, out prefab))
            {
                Debug.LogWarning("LeanPool: despawning " + clone.name + ", which was not spawned from a pool; destroying it");
                Object.Destroy(clone);
                return;
            }
            List<GameObject> free;
            if (_free.TryGetValue(prefab, out free) && free.Contains(clone)) return; // already despawned

            clone.SendMessage("OnDespawn", SendMessageOptions.DontRequireReceiver);
            clone.SetActive(false);
            clone.transform.SetParent(null);

            if (free == null)
            {
                free = new List<GameObject>();
                _free[prefab] = free;
            }
            free.Add(clone);
        }

        private static void Prune()
        {
            var gone = new List<GameObject>();
            foreach (var kv in _prefabOfClone)
            {
                if (kv.Key == null) gone.Add(kv.Key);
            }
            foreach (var g in gone) _prefabOfClone.Remove(g);
        }

        /// <summary>Forgets every clone (host reset; also when the runner had to be recreated).</summary>
        internal static void ResetState()
        {
            _free.Clear();
            _prefabOfClone.Clear();
        }
    }

    /// <summary>The hidden object that performs delayed despawns (scaled time).</summary>
    internal class LeanPoolRunner : MonoBehaviour
    {
        private static LeanPoolRunner _instance;
        private readonly List<KeyValuePair<GameObject, float>> _pending = new List<KeyValuePair<GameObject, float>>();

        internal static void Ensure()
        {
            if (_instance != null) return;
            LeanPool.ResetState();
            var go = new GameObject("[LeanPool]");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<LeanPoolRunner>();
        }

        internal static void Schedule(GameObject clone, float delay)
        {
            _instance._pending.Add(new KeyValuePair<GameObject, float>(clone, Time.time + delay));
        }

        private void Update()
        {
            if (_pending.Count == 0) return;
            var due = new List<GameObject>();
            for (int i = _pending.Count - 1; i >= 0; i--)
            {
                if (_pending[i].Value <= Time.time)
                {
                    due.Add(_pending[i].Key);
                    _pending.RemoveAt(i);
                }
            }
            for (int i = due.Count - 1; i >= 0; i--)
            {
                if (due[i] != null) LeanPool.Despawn(due[i]);
            }
        }
    }
}
