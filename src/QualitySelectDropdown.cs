/*
 * Fills a Dropdown with the project's quality level names, selects the active level and applies
 * any level the user picks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent (typeof(Dropdown))]         

public class QualitySelectDropdown : MonoBehaviour
{
    private Dropdown _dd;

    void Start() {    
        _dd = GetComponent<Dropdown>();         
        _dd.ClearOptions();
	 
        List <Dropdown.OptionData> dropdownOptionDataList = new List<Dropdown.OptionData>();
        foreach (string name in QualitySettings.names)
        {
            dropdownOptionDataList.Add(new Dropdown.OptionData() { text = name });
        }
 
        _dd.AddOptions(dropdownOptionDataList);
        // The current level is selected before the listener is added, so this initial selection
        // does not call SetQualityLevel.
        _dd.value = QualitySettings.GetQualityLevel();
        _dd.onValueChanged.AddListener((a) => { onValueChanged(); });            
    }
 
    private void onValueChanged() {
		// Passing true also applies the expensive changes, such as anti-aliasing.
		QualitySettings.SetQualityLevel(_dd.value, true);
    }
}
