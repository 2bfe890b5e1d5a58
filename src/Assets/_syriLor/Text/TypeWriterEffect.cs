using TMPro;
using UnityEngine;

namespace Assets._syriLor.Text
{
    /// <summary>
    /// Once enabled, types the text of its TextMesh Pro text out letter by letter,
    /// LetterDelay seconds apart. Rich text tags appear whole. A text set by others while typing
    /// starts the typing again; disabling it shows the whole text.
    /// </summary>
    public class TypeWriterEffect : MonoBehaviour
    {
        public float LetterDelay = 0.03f;

        private TMP_Text _tmp;
        private string _fullText = string.Empty;
        private string _written;
        private int _shown;
        private float _next;

        public bool IsDone { get { return _shown >= _fullText.Length; } }

        private string Current
        {
            get { return _tmp != null ? _tmp.text : null; }
            set
            {
                _written = value;
                if (_tmp != null) _tmp.text = value;
            }
        }

        void OnEnable()
        {
            _tmp = GetComponent<TMP_Text>();
            Restart(Current);
        }

        void OnDisable()
        {
            if (!IsDone)
            {
                _shown = _fullText.Length;
                Current = _fullText;
            }
        }

        private void Restart(string text)
        {
            _fullText = text ?? string.Empty;
            _shown = 0;
            _next = Time.time + LetterDelay;
            Current = string.Empty;
        }

        void Update()
        {
            if (_tmp == null)
            {
                return;
            }
            if (Current != _written)
            {
                Restart(Current);
            }
            if (IsDone)
            {
                return;
            }
            while (Time.time >= _next && _shown < _fullText.Length)
            {
                // A tag such as <b> is added in one step together with the letter after it.
                while (_shown < _fullText.Length && _fullText[_shown] == '<')
                {
                    int end = _fullText.IndexOf('>', _shown);
                    if (end < 0)
                    {
                        break;
                    }
                    _shown = end + 1;
                }
                _shown = Mathf.Min(_shown + 1, _fullText.Length);
                _next += LetterDelay;
            }
            Current = _fullText.Substring(0, _shown);
        }
    }
}
