/*
 * Dims the scene lights and hides chosen objects while the main menu dialog is open, then restores
 * both when it closes. Start records each light's current intensity as the level to return to.
 * OnClickMenu posts a button-click event, fades each assigned light to its low value, deactivates
 * the objects and opens the dialog with OnCloseMenu as its close callback.
 */
using Assets._syriLor;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UpgradesMenuButtonController : MonoBehaviour {
    public Light GeneralLight;
    public Light ItemLight;
    public float FadeSpeed=1;

    public float GeneralIntensityLow;
    public float ItemIntensityLow;

    private float GeneralIntensityHigh;
    private float ItemIntensityHigh;

    public GameObject[] HideOnMenu;

	// Use this for initialization
	void Start ()
    {
        if(GeneralLight!=null)
        {
            // A light left unassigned keeps a high value of 0, but the null checks mean that value
            // is never used.
            GeneralIntensityHigh = GeneralLight.intensity;
        }
        if (ItemLight != null)
        {
            ItemIntensityHigh = ItemLight.intensity;
        }
    }

    public void OnClickMenu()
    {
        Assets.Events.Post(this,Assets.EventEnum.ButtonClicked);
        if (GeneralLight != null)
        {
            GeneralLight.DOIntensity(GeneralIntensityLow, FadeSpeed).Play();
        }
        if (ItemLight != null)
        {
            ItemLight.DOIntensity(ItemIntensityLow, FadeSpeed).Play();
        }
        foreach (var l in HideOnMenu)
        {
            l.SetActive(false);
        }
        // The dialog calls OnCloseMenu when it closes; the result value is ignored.
        DialogController.Instance.Show(DialogEnum.MainMenu, OnCloseMenu);
    }

    private void OnCloseMenu(int result)
    {
        if (GeneralLight != null)
        {
            GeneralLight.DOIntensity(GeneralIntensityHigh, FadeSpeed).Play();
        }
        if (ItemLight != null)
        {
            ItemLight.DOIntensity(ItemIntensityHigh, FadeSpeed).Play();
        }
        // Re-enables every object hidden in OnClickMenu.
        foreach (var l in HideOnMenu)
        {
            l.SetActive(true);
        }
    }
}
