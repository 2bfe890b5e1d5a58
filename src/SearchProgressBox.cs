/*
 * Shows or hides its Image: SetSprite stores the flag in IsActiveSprite and sets Image.enabled to
 * it, while Awake records the box as inactive without touching the Image.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>A small yellow box located on traveling screen</summary>
[RequireComponent(typeof(Image))]
public class SearchProgressBox:MonoBehaviour {


    public Sprite ActiveSprite;
    public float ActiveLerp = 0.5F;

    public bool IsActiveSprite { get; private set; }
    Sprite _inactiveSprite;
    Image _img;

    void Awake() {
        _img = GetComponent<Image>();
        IsActiveSprite = false;
    }

    public void SetSprite(bool active) {
        IsActiveSprite = active;
        _img.enabled = active;
    }
}
