/*
 * Holds one UI value that is written often and redrawn only on request. A setter marks the value
 * dirty, and Update pushes a dirty value to a TextMeshPro text as a format argument or to an Image
 * as a fill amount. Update can also swap in a flash sprite on the background until its next call.
 * Components are looked up lazily on the first Update, so Background and UiElement must be
 * assigned before then.
 */
using Assets.Scripts.Enum;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets
{
    [System.Serializable]
    public class FrequentUpdateTextElement
    {
        public GameObject UiElement;
        public Image Background;
        private TextMeshProUGUI _textElement;
        private Image _imageElement;
        public Sprite BackgroundFlashSprite;
        public UiValueType ValueType;
        public bool FlashOnUpdate;

        private bool _isText;
        private bool _isInit;
        private string _value;
        private string _template;
        private Sprite _defaultSprite;
        private bool _flashing;
        private bool _firstUpdate = true;

        public bool IsDirty { get; private set; }

        public string Value
        {
            get { return _value; }
            set
            {
                // Assigning the same string again leaves IsDirty unchanged, so an unchanged value
                // causes no redraw or flash.
                if (_value != value)
                {
                    IsDirty = true;
                }
                _value = value;
            }
        }

        /// <summary>
        /// A text component takes priority over an Image when both are present on UiElement.
        /// </summary>
        private void Init()
        {
            _isInit = true;
            _defaultSprite = Background.sprite;

            _textElement = UiElement.GetComponent<TextMeshProUGUI>();

            if (_textElement != null)
            {
                // The text present at first use becomes the format template, so it should contain
                // a {0} placeholder for the value.
                _template = _textElement.text;
                _isText = true;
                return;
            }

            _imageElement = UiElement.GetComponent<Image>();
            
            if (_imageElement != null)
            {
                _isText = false;
                return;
            }

            Debug.LogWarning("Could not find text or image component for FrequentUpdateTextElement");
        }

        public void Update()
        {
            if (!_isInit)
            {
                Init();
            }

            // A flash lasts only until the next Update call, which restores the sprite saved at
            // Init.
            if (_flashing && FlashOnUpdate)
            {
                Background.sprite = _defaultSprite;
                _flashing = false;
            }

            if (!IsDirty)
            {
                return;
            }
                
            if (_isText)
            {
                _textElement.text = string.Format(_template, _value);
                // The first value written does not flash, so the initial fill-in of the UI stays
                // quiet.
                if (FlashOnUpdate && !_firstUpdate)
                {
                    Background.sprite = BackgroundFlashSprite;
                    _flashing = true;
                }
            }
            else
            {
                // For image elements the value must be a number string, for example "0.5" for a
                // half-filled image.
                _imageElement.fillAmount = float.Parse(_value);
            }

            IsDirty = false;
            _firstUpdate = false;
        }
    }
}
