/*
 * Forwards pointer down, up and click events on this UI element to the shared UiController, tagged
 * with this button's type.
 */
using Assets.Scripts.Enum;
using UnityEngine;
using UnityEngine.EventSystems;

public class UiButtonBehavior : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public ButtonEnum ButtonType;

    public void OnPointerClick(PointerEventData eventData) {
        // UiController.Instance is set in its Awake, so that controller must exist in the scene.
        UiController.Instance.RegisterClick(ButtonType);
    }

    public void OnPointerDown(PointerEventData eventData) {
        UiController.Instance.RegisterDown(ButtonType);
    }

    public void OnPointerUp(PointerEventData eventData) {
        UiController.Instance.RegisterUp(ButtonType);
    }
}
