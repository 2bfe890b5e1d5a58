using UnityEngine;

namespace Assets
{
    /// <summary>
    /// The scene's camera: follows the car it is handed, keeping the offset it had to the car at
    /// that moment. Sideways moves are eased, forward moves are followed at once.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        public static CameraController Instance { get; private set; }

        [Tooltip("Per-second factor for easing toward the target's x")]
        public float SideFollowSpeed = 5f;

        private Transform _target;
        private Vector3 _offset;

        void Awake()
        {
            Instance = this;
        }

        public void Follow(Transform target)
        {
            _target = target;
            _offset = transform.position - target.position;
        }

        void LateUpdate()
        {
            if (_target == null)
                return;

            var pos = _target.position + _offset;
            pos.x = Mathf.Lerp(transform.position.x, pos.x, SideFollowSpeed * Time.deltaTime);
            transform.position = pos;
        }
    }
}
