/*
 * Requires a ZombieCarHitBehavior on the same object and offers an overridable OnSpawn hook.
 */
using UnityEngine;

[RequireComponent(typeof(ZombieCarHitBehavior))]
public class LeanSpawnRandomSkin : MonoBehaviour
{
    protected virtual void OnSpawn()
    {
     
    }
}
