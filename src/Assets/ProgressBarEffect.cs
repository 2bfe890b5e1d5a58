using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    /// <summary>
    /// Fills an Image (its own when Image is empty) from one fill amount to another over Duration
    /// seconds.
    /// </summary>
    public class ProgressBarEffect : MonoBehaviour
    {
        public float Duration = 1f;
        public Image Image;

        private float _from;
        private float _to;
        private float _elapsed;
        private bool _counting;

        public float Value { get; private set; }

        public void Count(float from, float to)
        {
            if (Image == null)
            {
                Image = GetComponent<Image>();
            }
            _from = from;
            _to = to;
            _elapsed = 0;
            _counting = Duration > 0;
            Write(_counting ? from : to);
        }

        void Update()
        {
            if (!_counting)
            {
                return;
            }
            _elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(_elapsed / Duration);
            Write(Mathf.Lerp(_from, _to, t));
            _counting = t < 1f;
        }

        private void Write(float value)
        {
            Value = value;
            if (Image != null)
            {
                Image.fillAmount = value;
            }
        }
    }
}
