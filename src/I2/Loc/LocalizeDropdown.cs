/*
 * Refills a UI Dropdown's options with translations of its listed terms on start, on enable and
 * whenever the language changes. It skips the refresh while disabled or inactive, or before a
 * language is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


namespace I2.Loc
{
    [AddComponentMenu("I2/Localization/Localize Dropdown")]
    public class LocalizeDropdown : MonoBehaviour 
    {
        public List<string>     _Terms = new List<string>();

		public void Start()
		{
			LocalizationManager.OnLocalizeEvent += OnLocalize;
			OnLocalize();
		}

		public void OnDestroy()
		{
			// Unsubscribing here keeps the static event from calling a destroyed component.
			LocalizationManager.OnLocalizeEvent -= OnLocalize;
		}

		void OnEnable()
		{
			OnLocalize();
		}

        public void OnLocalize()
		{ 
			if (!enabled || gameObject==null || !gameObject.activeInHierarchy)
				return;

			if (string.IsNullOrEmpty(LocalizationManager.CurrentLanguage))
				return;

			//--[ Main Code ]-------------
			UpdateLocalization ();
        }

		public void UpdateLocalization()
		{
			var dropDown = GetComponent<Dropdown>();
			if (dropDown == null)
				return;

			// Options are rebuilt in term order, so the selected index still points at the same
			// term; RefreshShownValue updates the caption text.
			dropDown.options.Clear();
            foreach ( var term in _Terms )
            {
                var trans = LocalizationManager.GetTermTranslation(term);
                dropDown.options.Add( new Dropdown.OptionData(trans) );
            }

            dropDown.RefreshShownValue();
		}
    }
}
