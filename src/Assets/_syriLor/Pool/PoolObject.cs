using Assets._SYRILOR.Pool;
using UnityEngine;

namespace Assets._syriLor.Pool
{
    /// <summary>
    /// Put on every object a pool hands out. Pool and Prefab are properties, not fields, so a copy
    /// made with Instantiate does not claim to belong to the pool.
    /// </summary>
    public class PoolObject : MonoBehaviour
    {
        public AbstractPool Pool { get; internal set; }
        public GameObject Prefab { get; internal set; }
        public bool IsSpawned { get; internal set; }

        /// <summary>
        /// Gives the object back to its pool, or destroys it when its pool is gone.
        /// </summary>
        public void Despawn()
        {
            if (Pool != null)
            {
                Pool.Despawn(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
