using Assets._syriLor.Pool;

namespace Assets.Scripts.RoadSection
{
    /// <summary>
    /// The pieces one building block spawned from its theme: the building, its ground and the
    /// environment around it.
    /// </summary>
    public class BuildingAndGround
    {
        public PoolObject Building { get; private set; }
        public PoolObject Ground { get; private set; }
        public PoolObject Environment { get; private set; }

        public BuildingAndGround(PoolObject building, PoolObject ground, PoolObject environment)
        {
            Building = building;
            Ground = ground;
            Environment = environment;
        }
    }
}
