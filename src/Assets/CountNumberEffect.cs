using TMPro;

namespace Assets
{
    /// <summary>
    /// Counts a number into its text. The format is the text's own when it holds a {0} placeholder,
    /// else "{0:0}"; SetTemplate replaces it.
    /// </summary>
    public class CountNumberEffect : CountEffect
    {
        public TMP_Text Text;

        private string _template;
        private float _value;

        public void SetTemplate(string format)
        {
            _template = format;
            Show(_value);
        }

        protected override void Show(float value)
        {
            _value = value;
            if (_template == null)
            {
                _template = Text.text.Contains("{0") ? Text.text : "{0:0}";
            }
            Text.text = string.Format(_template, value);
        }
    }
}
