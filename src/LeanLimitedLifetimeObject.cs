/*
 * Each time OnSpawn is called, a LeanPool despawn is scheduled Lifetime seconds later, 5 by
 * default.
 */
using UnityEngine;

public class LeanLimitedLifetimeObject : MonoBehaviour
{
    public float Lifetime = 5f;

    protected virtual void OnSpawn()
    {
        Invoke("DelayedDestroy", Lifetime);
    }

    private void DelayedDestroy()
    {
        Lean.LeanPool.Despawn(gameObject, 0f);
    }
}
