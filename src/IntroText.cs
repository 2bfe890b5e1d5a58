/*
 * Appends the release text to the attached TextMeshPro text, enables its TypeWriterEffect and
 * activates the object. EndDemo resets and saves the save game, then loads "game".
 */
using Assets;
using Assets._syriLor.Text;
using UnityEngine;
using UnityEngine.UI;

public class IntroText : MonoBehaviour
{
    [TextArea(6, 10)] public string AddTextOnDemo;

    [TextArea(6, 10)] public string AddTextOnRelease;

    [TextArea(6, 10)] public string DemoOverText;

    public GameObject Panel;
    public Button      StartButton;
    public Button      EndDemoButton;

    private void Start()
    {
        var text = GetComponent<TMPro.TextMeshProUGUI>();

        text.text = text.text + "\n\n" + AddTextOnRelease;
        GetComponent<TypeWriterEffect>().enabled = true;

        gameObject.SetActive(true);
    }

    public void EndDemo()
    {
        GameManager.Instance.ResetSaveGame();
        // Saving after the reset stores the cleared state before the scene changes.
        SaveLoadManager.Save();
        LoadingController.Instance.Load("game");
    }
}
