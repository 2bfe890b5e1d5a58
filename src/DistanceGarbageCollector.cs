using System.Collections.Generic;
using Assets;
using Assets.Scripts.Car;
using Assets._syriLor.Pool;
using UnityEngine;

/// <summary>
/// Gives pooled objects back once the car has left them Distance units behind along z. The car is
/// the play scene's car.
/// </summary>
public class DistanceGarbageCollector : MonoBehaviour
{
    public float Distance = 50;
    public float CheckInterval = 0.5f;

    private readonly List<PoolObject> _objects = new List<PoolObject>();
    private float _nextCheck;

    public void AddObject(PoolObject po)
    {
        if (po != null && !_objects.Contains(po))
        {
            _objects.Add(po);
        }
    }

    void Update()
    {
        if (Time.time < _nextCheck)
        {
            return;
        }
        _nextCheck = Time.time + CheckInterval;
        Transform car = GetCar();
        if (car != null)
        {
            Collect(car.position.z);
        }
    }

    /// <summary>
    /// Objects already given back elsewhere are dropped from the list without a despawn.
    /// </summary>
    public void Collect(float carZ)
    {
        for (int i = _objects.Count - 1; i >= 0; i--)
        {
            PoolObject po = _objects[i];
            if (po == null || !po.IsSpawned)
            {
                _objects.RemoveAt(i);
            }
            else if (carZ - po.transform.position.z > Distance)
            {
                _objects.RemoveAt(i);
                po.Despawn();
            }
        }
    }

    private Transform GetCar()
    {
        if (PlaySceneController.Instance == null)
        {
            return null;
        }
        ICarController car = PlaySceneController.Instance.GetCarController();
        return car != null && car.GameObject != null ? car.GameObject.transform : null;
    }
}
