/*
 * Spawns zombie or driver prefabs from the LeanPool pool at random points inside the spawn
 * collider's bounds.
 */
using Assets.GameBase;
using Lean;
using UnityEngine;
using BoundsExtension = Assets.GameBase.BoundsExtension;

public class TestSpawner : MonoBehaviour
{
    public MeshCollider SpawnPlaneArea;
    public GameObject ZombiePrefab;
    public GameObject DriverPrefab;
    public void SpawnZombie() {
        Vector3 position = BoundsExtension.GetRandomPosition(SpawnPlaneArea.bounds);
        // Zombies are raised one unit above the sampled point; drivers are spawned at it directly.
        position += new Vector3(0, 1);
        // LeanPool can reuse an inactive instance instead of creating a new one.
        LeanPool.Spawn(ZombiePrefab, position, Quaternion.identity);
    }

    public void SpawnDriver() {
        Vector3 position = BoundsExtension.GetRandomPosition(SpawnPlaneArea.bounds);
        LeanPool.Spawn(DriverPrefab, position, Quaternion.identity);
    }
}
