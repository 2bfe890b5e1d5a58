// Stand-in for I2 Localization (I2.Loc.Localize): the component that puts a term's translation on its text.
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// On enable and on each language change, translates Term, applies the {[NAME]} parameters, lets
    /// the object's OnModifyLocalization methods change the static MainTranslation, then writes it to
    /// the TextMesh Pro text or UI Text on this object. An unknown term leaves the text as it is.
    /// </summary>
    [AddComponentMenu("I2/Localization/Localize")]
    public class Localize : MonoBehaviour
    {
        /// <summary>The translation being applied; OnModifyLocalization callbacks may change it.</summary>
        public static string MainTranslation;

        public string Term;

        private string _lastLanguage;
        private string _lastTerm;

        private void OnEnable()
        {
            OnLocalize();
        }

        public void OnLocalize(bool Force = false)
        {
            if (!enabled || !gameObject.activeInHierarchy || string.IsNullOrEmpty(Term)) return;
            string language = LocalizationManager.CurrentLanguage;
            if (!Force && language == _lastLanguage && Term == _lastTerm) return;
            _lastLanguage = language;
            _lastTerm = Term;

            string translation = LocalizationManager.GetTermTranslation(Term);
            if (translation == null) return;

            MainTranslation = LocalizationManager.ApplyParams(translation);
            gameObject.SendMessage("OnModifyLocalization", SendMessageOptions.DontRequireReceiver);
            string result = MainTranslation;

            var tmp = GetComponent<TMPro.TMP_Text>();
            if (tmp != null)
            {
                tmp.text = result;
                return;
            }
            var uiText = GetComponent<UnityEngine.UI.Text>();
            if (uiText != null) uiText.text = result;
        }
    }
}
