using Assets._SYRILOR.Pool;
using UnityEngine;

namespace Assets.Scripts.RoadSection
{
    /// <summary>
    /// One look of the buildings beside the road: the pools its buildings, grounds and
    /// environments are spawned from.
    /// </summary>
    public class ThemeConfigBehaviour : MonoBehaviour
    {
        public AbstractPool BuildingPool;
        public AbstractPool GroundPool;
        public AbstractPool EnvironmentPool;
        public int PrewarmAmount = 5;

        /// <summary>
        /// Fills each pool ahead of time, so the first blocks of this theme need no new objects.
        /// </summary>
        public void Prewarm()
        {
            BuildingPool.Prewarm(PrewarmAmount);
            GroundPool.Prewarm(PrewarmAmount);
            EnvironmentPool.Prewarm(PrewarmAmount);
        }
    }
}
