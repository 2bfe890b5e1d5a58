namespace Assets.Upgrades
{
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// Turns a mouse drag (button down, moved, button up) into a swipe in its main direction.
    /// </summary>
    public class GestureBehaviour : MonoBehaviour
    {
        public enum SwipeDirection
        {
            Left,
            Right,
            Up,
            Down
        }

        public class SwipeEvent : UnityEvent<SwipeDirection>
        {
        }

        /// <summary>
        /// Shortest drag in pixels that counts as a swipe; shorter drags are taps.
        /// </summary>
        public float MinSwipeDistance = 100f;

        public SwipeEvent OnSwipe = new SwipeEvent();

        private Vector3 _downPosition;
        private bool _down;

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _downPosition = Input.mousePosition;
                _down = true;
            }

            if (!_down || !Input.GetMouseButtonUp(0))
                return;

            _down = false;
            Vector3 delta = Input.mousePosition - _downPosition;
            if (delta.magnitude < MinSwipeDistance)
                return;

            // The longer axis decides; screen y grows upward.
            if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
                OnSwipe.Invoke(delta.x < 0 ? SwipeDirection.Left : SwipeDirection.Right);
            else
                OnSwipe.Invoke(delta.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
        }
    }
}
