// Stand-in for the A* Pathfinding Project (Pathfinding.AIPath): plain; walks straight toward its target.
using UnityEngine;

namespace Pathfinding
{
    /// <summary>
    /// While enabled, each frame moves its object toward the target on the ground plane (its own
    /// height kept) at `speed` units a second, turning to face the way it goes; stops
    /// endReachedDistance from the target.
    /// </summary>
    public class AIPath : MonoBehaviour
    {
        public Transform target;
        public float speed = 3f;
        public float endReachedDistance = 0.2f;

        private void Update()
        {
            if (target == null) return;
            var pos = transform.position;
            var goal = target.position;
            goal.y = pos.y;
            var offset = goal - pos;
            float dist = offset.magnitude;
            if (dist <= endReachedDistance) return;
            float step = Mathf.Min(speed * Time.deltaTime, dist - endReachedDistance);
            if (step <= 0f) return;
            transform.position = pos + offset / dist * step;
            transform.rotation = Quaternion.LookRotation(offset / dist);
        }
    }
}
