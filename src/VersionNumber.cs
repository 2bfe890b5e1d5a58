/*
 * Shows the app version after a fixed label in this object's TextMeshPro text at start.
 */
using TMPro;
using UnityEngine;

public class VersionNumber : MonoBehaviour
{
    private string _tpl;
    private TextMeshProUGUI _txt;

    // Use this for initialization
    private void Start()
    {
        _txt = GetComponent<TextMeshProUGUI>();
        _txt.text = "Last DriverZ " + Application.version;
    }
}
