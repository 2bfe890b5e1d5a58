/*
 * Tracks every pooled object spawned for one road section of _length blocks at _position, so
 * Dispose can despawn them together through LeanPool. Lanes are 10 units wide along x, and
 * CreateLane fills one lane with random buildings. AddPropsToLane takes its positions from the
 * area set by SetPropsArea, so that call must come first.
 */
using System;
using System.Collections.Generic;
using Assets.GameBase;
using Lean;
using UnityEngine;

public class RoadSection: System.IDisposable
{
    int _length;
    Vector3 _position;
    List<GameObject> _objects = new List<GameObject>();

    public RoadSection(int length, Vector3 pos)
    {
        _length = length;
        _position = pos;
    }

    internal void CreateBuildingLane(GameObject[] buildings)
    {
    }

    internal void CreateRoadLane(GameObject[] roads)
    {
    }

    public void AddPropsToLane(int lane, GameObject[] props, int placementAmount)
    {
        for (int i = 0; i < placementAmount; i++)
        {
            var randomProp = props.PickRandom();
            var pos = _propsArea.GetRandomPosition();
            if (randomProp.name == "Coin")
            {
                pos.y+= 1;
            }
            var rot = randomProp.transform.rotation;
            var prop = LeanPool.Spawn(randomProp, pos, rot);
            _objects.Add(prop);
        }
    }
    public void CreateLane(int lane, GameObject[] buildings, bool mirror = false)
    {
        // lane starts at 1 always
        for (float z = 0; z < _length; z++)
        {
            var ran = buildings.PickRandom();
            BlockSize bs = ran.GetComponent<BuildingConfiguration>().BlockSize;
            // prevent overflow
            if (z + bs.Z > _length)
            {
                continue;
            }
            
            var posZ = z * GameConstants.BlockSize;
            // Buildings are centred on their span: a 3-block building at z 0 sits at z 15, and z
            // then advances to 3.
            var halfSize = GameConstants.BlockSize * bs.Z / 2f;
            Vector3 pos = new Vector3(lane * 10, 0, posZ + halfSize);
            var rot = ran.transform.rotation;
            var go = LeanPool.Spawn(ran, pos + _position, rot);
            if (mirror)
            {
                go.transform.Rotate(0, 180, 0);
            }

            z += bs.Z - 1;
            _objects.Add(go);
        }
    }

    public void Dispose()
    {
        var length = _objects.Count;
        foreach (var o in _objects)
        {
            LeanPool.Despawn(o, 0);
        }
        Debug.Log("disposing section, cleared "+length + " objects");
    }

    private Bounds _propsArea = new Bounds();

    public void SetPropsArea(int startLane, int laneAmount)
    {
        Vector3 SPos = new Vector3(10*startLane, 0, 0);
        // SetPropsArea(2, 2) on a 10-block section gives x 20 to 40 and z 0 to 100, relative to
        // _position.
        Vector3 EPos = new Vector3(SPos.x + 10*laneAmount, 0, _length*GameConstants.BlockSize);
        _propsArea.SetMinMax(_position + SPos, _position + EPos);
    }
}
