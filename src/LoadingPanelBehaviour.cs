/*
 * Zeroes the panel's upper-right offset and resets its scale, then starts each IAnimatable on the
 * listed objects unless hideImage is set. SetProgress maps load progress onto the image's fill
 * amount.
 */
using Assets._syriLor.Interfaces;
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanelBehaviour : MonoBehaviour
{
    public GameObject[] Animatables;
    public Image Progress;

    public void Init(bool showLoadingInstantly, bool hideImage)
    {
        var rect = GetComponent<RectTransform>();
        rect.offsetMax = Vector2.zero;

        transform.localScale = Vector3.one;

        if (hideImage)
            return;

        foreach (var animatable in Animatables)
        {
            var components = animatable.GetComponents<IAnimatable>();
            foreach (var component in components)
                if (showLoadingInstantly && component is ShowDelayedAnimatable)
                    animatable.gameObject.SetActive(true);
                else
                    component.StartAnimation();
        }
    }

    public void SetProgress(float p)
    {
        Progress.fillAmount = p;
    }
}
