using UnityEngine;

namespace Assets._SYRILOR.Pool
{
    /// <summary>
    /// A pool of several prefabs; each spawn picks one of them at random.
    /// </summary>
    public class RandomPool : AbstractPool
    {
        public GameObject[] Prefabs;

        protected override int PrefabCount
        {
            get { return Prefabs == null ? 0 : Prefabs.Length; }
        }

        protected override GameObject GetPrefab(int index)
        {
            return Prefabs[index];
        }
    }
}
