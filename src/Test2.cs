/*
 * Test controls that reload the first scene and step through the quality levels, showing the
 * current level's name on a button.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Test2 : MonoBehaviour
{
    public RoadSectionGenerator Generator;
    public Text QualityButtonText;

    // Use this for initialization
    void Start()
    {
        QualityBtnName();
    }

    public void ReloadScene()
    {
        // Scene 0 is the first scene in the build list.
        SceneManager.LoadScene(0);
    }

    private void QualityBtnName()
    {
        string[] names = QualitySettings.names;
        int qualityLevel = QualitySettings.GetQualityLevel();

        QualityButtonText.text = "Quality\n" + names[qualityLevel];
    }

    public void SwitchQuality()
    {
        string[] names = QualitySettings.names;
        int qualityLevel = QualitySettings.GetQualityLevel();
        qualityLevel++;
        // Past the last level it wraps to 0; with six levels, level 5 steps to 0.
        if (qualityLevel >= names.Length)
        {
            qualityLevel = 0;
        }
        // The one-argument overload also applies expensive changes.
        QualitySettings.SetQualityLevel(qualityLevel);

        QualityBtnName();
    }
}
