/*
 * Sets the current localization language to _Language, on click or a direct ApplyLanguage call, if
 * that language is available; otherwise nothing changes.
 */
using UnityEngine;


namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/SetLanguage")]
    public class SetLanguage : MonoBehaviour
    {
        public string _Language;

        void OnClick()
        {
            ApplyLanguage();
        }

        public void ApplyLanguage()
        {
            if (LocalizationManager.HasLanguage(_Language, true, true))
                LocalizationManager.CurrentLanguage = _Language;
        }
    }
}
