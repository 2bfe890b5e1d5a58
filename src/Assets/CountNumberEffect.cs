using TMPro;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Counts a number from one value to another over Duration seconds into its text. The format is
    /// the text's own when it holds a {0} placeholder, else "{0:0}"; SetTemplate replaces it.
    /// </summary>
    public class CountNumberEffect : MonoBehaviour
    {
        public float Duration = 1f;
        public TMP_Text Text;

        private string _template;
        private float _from;
        private float _to;
        private float _elapsed;
        private bool _counting;

        public float Value { get; private set; }
        public bool IsCounting { get { return _counting; } }

        void Awake()
        {
            Init();
        }

        private void Init()
        {
            if (_template != null)
            {
                return;
            }
            if (Text == null)
            {
                Text = GetComponent<TMP_Text>();
            }
            string own = Text != null ? Text.text : null;
            _template = !string.IsNullOrEmpty(own) && own.Contains("{0") ? own : "{0:0}";
        }

        public void SetTemplate(string format)
        {
            Init();
            _template = format;
            Write(Value);
        }

        public void Count(float from, float to)
        {
            Init();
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
            if (Text != null)
            {
                Text.text = string.Format(_template, value);
            }
        }
    }
}
