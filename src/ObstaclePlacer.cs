/*
 * Scatters obstacles over one rectangular grid strip made of UnitBounds.x columns of width
 * RasterUnit.x and UnitBounds.y rows of depth RasterUnit.y. Each call visits the columns in
 * shuffled order, puts at most one obstacle per column at a random depth, and adds its Size to a
 * density total. It stops once MaxDensityPerRaster is used up or no fitting obstacle is found.
 * Every PlaceZombieAfterXObstacles obstacles, a zombie replaces a prop. In repeat mode the
 * previous batch is despawned and a new one spawned every 0.1 seconds; otherwise each obstacle
 * goes to the garbage collector.
 */
using System;
using System.Collections.Generic;
using Assets._SYRILOR.Pool;
using Assets._syriLor.Pool;
using Assets.GameBase;
using Lean;
using UnityEngine;

public class ObstaclePlacer : MonoBehaviour
{
    public Vector3 PositionAdjustment;
    private Vector3 StartPos;
    private int _currentDensity = 0;
    private int _obstaclesTillZombie = 0;

    public RandomPool PropPool;


    public bool RepeatSpawning = false;
    public DistanceGarbageCollector GarbageCollector;
    List<PoolObject> _clones = new List<PoolObject>();
    public StandardPool ZombiePool;

    public Vector2 UnitBounds = new Vector2(5, 5);
    public Vector2 RasterUnit = new Vector2(1, 1);

    public int MaxDensityPerRaster = 1;

    public int PlaceZombieAfterXObstacles = 1;
    public int PrewarmAmount = 20;
    public int PrewarmAmountZombies = 20;

    private float _columnsDefault;
    
    void Start()
    {
        _columnsDefault = UnitBounds.x;
        if (GameController.Instance != null)
        {
            GameController.Instance.LanesChanged.AddListener(LanesChanged);
        }
    }

    private void LanesChanged(int arg0)
    {
        // Adds two columns per lane beyond the first; with a default of 5 columns, 3 lanes give 9.
        UnitBounds.x = _columnsDefault + (arg0 - 1)*2;
    }

    void Awake()
    {
        // pool init
        InitPools();
        if (RepeatSpawning)
        {
            InvokeRepeating("SpawnRandomObstacles", 0, 0.1f);
        }
        _obstaclesTillZombie = PlaceZombieAfterXObstacles;
    }

    public void SpawnRandomObstacles()
    {
        SpawnRandomObstacles(Vector3.zero);
    }

    public void SpawnRandomObstacles(Vector3 _startPos)
    {
        StartPos = _startPos + PositionAdjustment;
        
        _currentDensity = 0;

        if (RepeatSpawning)
        {
            foreach (PoolObject clone in _clones)
            {
                clone.Despawn();
            }
            _clones.Clear();
        }

        // Density restarts at zero on each call, so a budget of 0 or less returns before anything
        // spawns.
        int maxSize = MaxDensityPerRaster - _currentDensity;
        if (maxSize <= 0)
        {
            return;
        }
        List<int> rasterIndizes = new List<int>();
        for (int i = 0; i < UnitBounds.x; i++)
        {
            rasterIndizes.Add(i);
        }

        rasterIndizes.Shuffle();

        CollideableProp go = GetObstacleBySize(maxSize);
        if (go == null)
        {
            return;
        }

        foreach (var rasterIndex in rasterIndizes)
        {
            Vector3 rasterStart = StartPos + new Vector3(rasterIndex*RasterUnit.x, 0);
            // The float range keeps the obstacle at least Size rows from either end; with
            // UnitBounds.y 5 and Size 1, the depth lies between 1 and 5 rows.
            float distance = UnityEngine.Random.Range(go.Size, UnitBounds.y+1 -go.Size);
            Vector3 pos = rasterStart + new Vector3(0, -0.2f, distance*RasterUnit.y);
            go.transform.position = pos;
            if (go.RandomRotationAllowed)
            {
                go.transform.Rotate(new Vector3(0, UnityEngine.Random.value*360));
            }

            _currentDensity += go.Size;
            maxSize = MaxDensityPerRaster - _currentDensity;

            if (RepeatSpawning)
            {
                _clones.Add(go.GetComponent<PoolObject>());
            }
            else
            {
                if (GarbageCollector != null)
                {
                    GarbageCollector.AddObject(go.GetComponent<PoolObject>());
                }
            } 
            go = null;
            _obstaclesTillZombie--;
            if (maxSize <= 0)
            {
                break;
            }
            go = GetObstacleBySize(maxSize);
            if (go == null)
            {
                break;
            }
            
        }

        // An obstacle drawn for a further column that the loop never reached is returned here.
        if (go != null)
        {
            PropPool.Despawn(go.gameObject);
        }
        
    }

    CollideableProp GetObstacleBySize(int maxSize)
    {
        // Zombies are returned without checking their size against the budget.
        if (_obstaclesTillZombie <= 0)
        {
            _obstaclesTillZombie = PlaceZombieAfterXObstacles;
            return ZombiePool.Spawn<CollideableProp>(Vector3.zero);
        }
        
        var go = PropPool.Spawn<CollideableProp>(Vector3.zero);
        int failover = 10;
        // Redraws from the pool while the prop is too large, and gives up with null after eleven
        // redraws.
        while (go.Size > maxSize)
        {
            PropPool.Despawn(go.gameObject);
            go = PropPool.Spawn<CollideableProp>(Vector3.zero);
            failover--;
            if (failover < 0)
            {
                PropPool.Despawn(go.gameObject);
                return null;
            }
        }

        return go;

    }

    void InitPools()
    {
        PropPool.Prefabs = Resources.LoadAll<GameObject>("Obstacles");
        PropPool.Prewarm(PrewarmAmount);
        ZombiePool.Prewarm(PrewarmAmountZombies);
    }

    public float GetLength()
    {
        return UnitBounds.y*RasterUnit.y;
    }
}
