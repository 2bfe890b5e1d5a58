/*
 * Waits for the Start button, then enables the attached AutoMoveAndRotate and destroys the object
 * DestroyDelay seconds later.
 */
using Assets.Scripts.Enum;
using UnityEngine;
using UnityStandardAssets.Utility;

[RequireComponent(typeof(AutoMoveAndRotate))]
public class MoveAndDestroy : MonoBehaviour
{
    public float DestroyDelay;

    // Use this for initialization
    private void Start()
    {
        UiController.Instance.OnButtonClicked += Instance_OnButtonClicked;
    }

    private void Instance_OnButtonClicked(ButtonEnum btn)
    {
        if (btn != ButtonEnum.Start)
            return;

        // Unsubscribing on the first Start click means later clicks neither re-enable the mover
        // nor schedule another destroy.
        UiController.Instance.OnButtonClicked -= Instance_OnButtonClicked;

        var mover = GetComponent<AutoMoveAndRotate>();
        mover.enabled = true;

        Invoke("DestroySelf", DestroyDelay);
    }

    private void DestroySelf()
    {
        Destroy(gameObject);
    }
}
