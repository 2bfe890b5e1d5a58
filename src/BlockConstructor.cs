/*
 * Builds one playable block per AddBlock call by driving the road, building and obstacle placers
 * together. It also keeps countdowns that widen the road, insert a warehouse stop and raise
 * difficulty every so many blocks. Difficulty sets how many obstacle units a block gets, spread at
 * random over three strips laid one after another along the road. Each countdown is checked before
 * it is decremented, so with WarehouseEachBlock 5 the first warehouse comes on block 6 and then
 * every fifth block.
 */
using System;
using Assets.Scripts.RoadSection;
using Lean;
using UnityEngine;
using UnityEngine.Serialization;

public class BlockConstructor : MonoBehaviour
{
    public int Difficulty = 1;
    public int MaxDifficulty = 10;
    public int IncreaseDifficultyEachBlock = 2;
    public int WarehouseEachBlock = 5;
    public int LaneChangeEachBlock = 5;

    private int _blocksAdded = 0;
    /// <summary>
    /// Starts at 5 regardless of IncreaseDifficultyEachBlock; that setting applies only from the
    /// first increase on.
    /// </summary>
    private int _blocksTillDifficultyIncrease = 5;

    private int _blocksTillNextWarehouse = 1;
    private int _blocksTillNextLaneChange = 5;
    public WarehouseController WarehouseContr;
    private int _warehouseMaxSize = 1;

    public RoadBlockRepeater RoadBlocks;
    public BuildingBlockRepeater BuildingBlocks;
    public ObstaclePlacer Obstacles;
    public bool PlaceObstacles = false;
    public bool PlaceWarehouses = false;
    public bool ChangeLanes = false;


    private void Awake()
    {
        _blocksTillNextWarehouse = WarehouseEachBlock;
        _blocksTillNextLaneChange = LaneChangeEachBlock;
    }

    public void AddBlock(bool withObstacles = true, bool activateShadows = false)
    {
        if (ChangeLanes && _blocksTillNextLaneChange <= 0)
        {
            // Lanes is clamped to GameConstants.MaxLanes, and the event fires even when the clamp
            // leaves the count unchanged.
            RoadBlocks.Lanes++;
            if (RoadBlocks.Lanes > GameConstants.MaxLanes)
            {
                RoadBlocks.Lanes = GameConstants.MaxLanes;
            }
            _blocksTillNextLaneChange = LaneChangeEachBlock;
            GameController.Instance.LanesChanged.Invoke(RoadBlocks.Lanes);
        }
        RoadBlocks.AddBlock();
        var buildingAndGround = BuildingBlocks.AddBlock();
        if (activateShadows)
        {
            var shadowMode = UnityEngine.Rendering.ShadowCastingMode.On;
            buildingAndGround.Environment.GetComponent<MeshRenderer>().shadowCastingMode = shadowMode;
            buildingAndGround.Building.GetComponent<MeshRenderer>().shadowCastingMode = shadowMode;
        }
        // Read after RoadBlocks.AddBlock, so it already includes that call's BlockDistance step.
        Vector3 pos = RoadBlocks.StartPos + new Vector3(-1, 0);
        _blocksAdded++;
        int[] obstacleDensities = new int[3];
        // Each difficulty unit goes to a random strip, so the three counts always sum to
        // Difficulty; Difficulty 4 might give 2, 0, 2, and a strip with 0 spawns nothing.
        for (int i = Difficulty; i > 0; i--)
        {
            int raster = UnityEngine.Random.Range(0, 3);
            obstacleDensities[raster] += 1;
        }

        if (PlaceWarehouses && _blocksTillNextWarehouse <= 0)
        {
             // Warehouse blocks get no obstacles, and the warehouse size passed in grows by one
             // with each difficulty step.
             WarehouseContr.MoveStopLineToWarehouse(buildingAndGround, _warehouseMaxSize);
             _blocksTillNextWarehouse = WarehouseEachBlock;
             withObstacles = false;
        }

        if (!PlaceObstacles)
        {
            withObstacles = false;
        }
        
        if (withObstacles)
        {
            Obstacles.MaxDensityPerRaster = obstacleDensities[0];
            Obstacles.SpawnRandomObstacles(pos);
            Obstacles.MaxDensityPerRaster = obstacleDensities[1];
            Obstacles.SpawnRandomObstacles(pos + new Vector3(0, 0, Obstacles.GetLength()));
            Obstacles.MaxDensityPerRaster = obstacleDensities[2];
            Obstacles.SpawnRandomObstacles(pos + new Vector3(0, 0, Obstacles.GetLength()*2));
        }

        _blocksTillDifficultyIncrease--;
        _blocksTillNextWarehouse--;
        _blocksTillNextLaneChange--;

        if (_blocksTillDifficultyIncrease <= 0)
        {
            IncreaseDifficulty();
            _blocksTillDifficultyIncrease = IncreaseDifficultyEachBlock;
            _warehouseMaxSize++;
        }
    }

    public void IncreaseDifficulty()
    {
        Difficulty++;
        if (Difficulty > MaxDifficulty)
        {
            Difficulty = MaxDifficulty;
        }
    }
}
