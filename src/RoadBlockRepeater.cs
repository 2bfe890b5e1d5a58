/*
 * Lays one pooled road piece per AddBlock call at StartPos, taken from the pool for the current
 * lane count. It registers the piece with the garbage collector and moves StartPos forward one
 * BlockDistance. It also keeps a props area over the block just laid, which AddPropsToLane fills
 * with random pooled props.
 */
using System;
using System.Collections.Generic;
using Assets._SYRILOR.Pool;
using Assets._syriLor.Pool;
using Assets.GameBase;
using Lean;
using UnityEngine;
using Random = UnityEngine.Random;

public class RoadBlockRepeater : MonoBehaviour
{
    public Vector3 StartPos;
    public Vector3 BlockDistance;
    public RandomPool[] RoadPoolPerLane;
    public DistanceGarbageCollector GarbageCollector;
    List<PoolObject> _blocks = new List<PoolObject>();
    public int Lanes = 1;

    void Awake()
    {
        foreach (var pool in RoadPoolPerLane)
        {
            pool.Prewarm(10);
        }
    }

    public void TestClickAddBlock()
    {
        AddBlock();
    }

    public PoolObject AddBlock()
    {
        // Lanes is 1-based, so one lane uses the first pool.
        var pool = RoadPoolPerLane[Lanes - 1];
        var go = pool.Spawn<PoolObject>(StartPos);
        GarbageCollector.AddObject(go);
        // Set before StartPos advances, so the area covers the block just spawned: 20 units wide
        // and 100 deep from its start.
        SetPropsArea(0, 2);
        StartPos += BlockDistance;
        return go;
    }

    internal void ChangeLaneAmountRandom()
    {
        int diff = Random.Range(0, 2);
        if (diff == 0)
        {
            diff = -1;
        }

        // Steps the count one up or down at random and clamps it to 1 through the number of pools.
        Lanes = Mathf.Clamp(Lanes + diff, 1, RoadPoolPerLane.Length);
    }

    private void AddPropsToLane(GameObject[] props, int placementAmount)
    {
        for (int i = 0; i < placementAmount; i++)
        {
            var randomProp = props.PickRandom();
            var pos = _propsArea.GetRandomPosition();
            if (randomProp.name == "Coin")
            {
                pos.y+= 1;
            }
            else
            {
                pos.y = -0.22f;
            }

            if (randomProp.name == "Sprungschanze1")
            {
                pos.y+= 0.5f;
            }
            
            var rot = randomProp.transform.rotation;
            LeanPool.Spawn(randomProp, pos, rot);
        }
    }

    private Bounds _propsArea = new Bounds();

    void SetPropsArea(int startLane, int laneAmount)
    {
        Vector3 SPos = new Vector3(10*startLane, 0, 0);
        Vector3 EPos = new Vector3(SPos.x + 10*laneAmount, 0, 100);
        _propsArea.SetMinMax(StartPos + SPos, StartPos + EPos);
    }

}
