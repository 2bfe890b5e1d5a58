/*
 * Cycles the colour of a Graphic on the same object through Colors while the component is enabled,
 * blending smoothly from each entry to the next. The colour read in OnEnable is restored in
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    /// <summary>
    /// While enabled, blends its text's colour through Colors, one colour every Interval seconds;
    /// the original colour comes back when it is disabled.
    /// </summary>
    public class ColorChangeEffect : MonoBehaviour
    {
        public Color[] Colors = { Color.yellow, new Color(1f, 0.5f, 0f), Color.red };
        public float Interval = 0.3f;

        private Graphic _graphic;
        private Color _original;
        private float _elapsed;

        void OnEnable()
        {
            _graphic = GetComponent<Graphic>();
            if (_graphic != null)
            {
                _original = _graphic.color;
            }
            _elapsed = 0;
        }

        void OnDisable()
        {
            if (_graphic != null)
            {
                _graphic.color = _original;
            }
        }

        void Update()
        {
            if (_graphic == null || Colors == null || Colors.Length == 0 || Interval <= 0)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            float steps = _elapsed / Interval;
            // For example, with Interval 0.3, three colours and 0.75 s elapsed, steps is 2.5. Then
            // i is 2, and the colour sits halfway from red back toward yellow.
            int i = (int)steps % Colors.Length;
            _graphic.color = Color.Lerp(Colors[i], Colors[(i + 1) % Colors.Length], steps - (int)steps);
        }
    }
}
