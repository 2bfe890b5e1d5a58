using System.Collections.Generic;
using System.Reflection;
using Assets._syriLor.Pool;
using UnityEngine;

namespace Assets._SYRILOR.Pool
{
    /// <summary>
    /// Keeps the despawned (inactive) instances of its prefabs and reuses them on Spawn. Every
    /// object it hands out carries a PoolObject that knows this pool. OnSpawn and OnDespawn are
    /// sent to the object's behaviours, as Lean Pool does.
    /// </summary>
    public abstract class AbstractPool : MonoBehaviour
    {
        private readonly Dictionary<GameObject, List<GameObject>> _inactive = new Dictionary<GameObject, List<GameObject>>();

        protected abstract int PrefabCount { get; }
        protected abstract GameObject GetPrefab(int index);

        /// <summary>
        /// Creates n inactive instances, taking the prefabs in turn.
        /// </summary>
        public void Prewarm(int n)
        {
            int count = PrefabCount;
            if (count == 0)
            {
                return;
            }
            for (int i = 0; i < n; i++)
            {
                GameObject prefab = GetPrefab(i % count);
                if (prefab == null)
                {
                    continue;
                }
                GameObject go = Create(prefab, prefab.transform.position, prefab.transform.rotation);
                go.transform.SetParent(transform);
                GetList(prefab).Add(go);
            }
        }

        public T Spawn<T>(Vector3 position) where T : Component
        {
            return Spawn(position, null).GetComponent<T>();
        }

        public T Spawn<T>(Vector3 position, Quaternion rotation) where T : Component
        {
            return Spawn(position, (Quaternion?)rotation).GetComponent<T>();
        }

        public GameObject Spawn(Vector3 position, Quaternion rotation)
        {
            return Spawn(position, (Quaternion?)rotation);
        }

        /// <summary>
        /// Without a rotation the prefab's own rotation is used.
        /// </summary>
        private GameObject Spawn(Vector3 position, Quaternion? rotation)
        {
            GameObject prefab = PickPrefab();
            if (prefab == null)
            {
                Debug.LogError("Pool " + name + " has no prefab to spawn");
                return null;
            }
            Quaternion rot = rotation ?? prefab.transform.rotation;
            List<GameObject> list = GetList(prefab);
            while (list.Count > 0)
            {
                GameObject go = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (go == null)
                {
                    continue;
                }
                go.transform.SetParent(null);
                go.transform.position = position;
                go.transform.rotation = rot;
                go.GetComponent<PoolObject>().IsSpawned = true;
                go.SetActive(true);
                SendToBehaviours(go, "OnSpawn");
                return go;
            }
            GameObject created = Create(prefab, position, rot);
            created.GetComponent<PoolObject>().IsSpawned = true;
            created.SetActive(true);
            SendToBehaviours(created, "OnSpawn");
            return created;
        }

        /// <summary>
        /// An object of another pool goes back to that pool; one without a pool is destroyed.
        /// </summary>
        public void Despawn(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            PoolObject po = go.GetComponent<PoolObject>();
            if (po == null || po.Pool == null)
            {
                Destroy(go);
                return;
            }
            if (po.Pool != this)
            {
                po.Pool.Despawn(go);
                return;
            }
            if (!po.IsSpawned)
            {
                return;
            }
            po.IsSpawned = false;
            SendToBehaviours(go, "OnDespawn");
            go.SetActive(false);
            go.transform.SetParent(transform);
            GetList(po.Prefab).Add(go);
        }

        private GameObject PickPrefab()
        {
            int count = PrefabCount;
            return count == 0 ? null : GetPrefab(Random.Range(0, count));
        }

        /// <summary>
        /// The clone is made from the prefab while it is inactive, so it wakes up only when it is
        /// spawned, already carrying its PoolObject and standing at its place.
        /// </summary>
        private GameObject Create(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            bool wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            GameObject go = Instantiate(prefab, position, rotation);
            prefab.SetActive(wasActive);
            PoolObject po = go.GetComponent<PoolObject>();
            if (po == null)
            {
                po = go.AddComponent<PoolObject>();
            }
            po.Pool = this;
            po.Prefab = prefab;
            return go;
        }

        private List<GameObject> GetList(GameObject prefab)
        {
            List<GameObject> list;
            if (!_inactive.TryGetValue(prefab, out list))
            {
                list = new List<GameObject>();
                _inactive[prefab] = list;
            }
            return list;
        }

        private static void SendToBehaviours(GameObject go, string method)
        {
            foreach (var behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                MethodInfo m = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(behaviour, null);
                }
            }
        }
    }
}
