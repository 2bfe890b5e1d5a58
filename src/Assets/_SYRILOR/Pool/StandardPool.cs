/*
 * Gives AbstractPool exactly one prefab; with none set, the count is 0, so Spawn logs an error and
 * Prewarm creates nothing.
 */
using UnityEngine;

namespace Assets._SYRILOR.Pool
{
    /// <summary>
    /// A pool of one prefab.
    /// </summary>
    public class StandardPool : AbstractPool
    {
        public GameObject Prefab;

        protected override int PrefabCount
        {
            get { return Prefab == null ? 0 : 1; }
        }

        /// <summary>
        /// The index is ignored.
        /// </summary>
        protected override GameObject GetPrefab(int index)
        {
            return Prefab;
        }
    }
}
