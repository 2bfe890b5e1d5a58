/*
 * Animates a number from start to end: Count sets the range and shows the first value, then each
 * Update lerps by the clamped elapsed fraction and hands the value to the subclass's Show.
 */
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Moves a value from one number to another over Duration seconds and shows each step.
    /// </summary>
    public abstract class CountEffect : MonoBehaviour
    {
        public float Duration = 1f;

        private float _from;
        private float _to;
        private float _elapsed;
        private bool _counting;

        public void Count(float from, float to)
        {
            _from = from;
            _to = to;
            _elapsed = 0;
            // A Duration of zero or less shows the end value at once and never counts, so Update
            // never divides by zero.
            _counting = Duration > 0;
            Show(_counting ? from : to);
        }

        void Update()
        {
            if (!_counting)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(_elapsed / Duration);
            Show(Mathf.Lerp(_from, _to, t));
            _counting = t < 1f;
        }

        protected abstract void Show(float value);
    }
}
