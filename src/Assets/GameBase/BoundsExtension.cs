/*
 * Picks a uniformly random point inside axis-aligned Bounds, drawing each axis independently
 * between its min and max.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Assets.GameBase
{
    public static class BoundsExtension
    {
        public static Vector3 GetRandomPosition(this Bounds bounds)
        {
            // Unity's float Random.Range includes both ends, so faces are reachable.
            var x = UnityEngine.Random.Range(bounds.min.x, bounds.max.x);
            var y = UnityEngine.Random.Range(bounds.min.y, bounds.max.y);
            var z = UnityEngine.Random.Range(bounds.min.z, bounds.max.z);

            return new Vector3(x, y, z);
        }
    }
}
