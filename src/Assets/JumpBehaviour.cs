using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Lets a character jump to a point: a parabola of JumpHeight over JumpDuration, with the
    /// animator's Jump_b on until it lands. Disabled, it does not move.
    /// </summary>
    public class JumpBehaviour : MonoBehaviour
    {
        public float JumpHeight = 2f;
        public float JumpDuration = 0.5f;

        private Animator _anim;
        private Vector3 _start;
        private Vector3 _target;
        private float _elapsed;
        private bool _jumping;

        void Awake()
        {
            _anim = GetComponentInChildren<Animator>();
        }

        public void Jump(Vector3 target)
        {
            _start = transform.position;
            _target = target;
            _elapsed = 0f;
            _jumping = true;
            if (_anim != null)
                _anim.SetBool("Jump_b", true);
        }

        void OnDisable()
        {
            // A pooled character must not go on with an old jump when it is spawned again.
            _jumping = false;
        }

        void Update()
        {
            if (!_jumping)
                return;

            _elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(_elapsed / JumpDuration);
            // Highest at half time: 4 t (1 - t) is 1 there and 0 at both ends.
            transform.position = Vector3.Lerp(_start, _target, t) + Vector3.up * (JumpHeight * 4f * t * (1f - t));

            if (t >= 1f)
            {
                _jumping = false;
                if (_anim != null)
                    _anim.SetBool("Jump_b", false);
            }
        }
    }
}
