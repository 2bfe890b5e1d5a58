using UnityEngine;

/// <summary>
/// A die waiting to be thrown: shown and turning while enabled, hidden while disabled, so
/// WaitingDiceController shows as many dice as are in play.
/// </summary>
public class WaitingDiceBehavior : MonoBehaviour
{
    [Tooltip("Degrees per second the die turns while it waits")]
    public float RotationSpeed = 90f;

    private Renderer[] _renderers;

    void Awake()
    {
        _renderers = GetComponentsInChildren<Renderer>(true);
    }

    void OnEnable()
    {
        SetVisible(true);
    }

    void OnDisable()
    {
        SetVisible(false);
    }

    void Update()
    {
        transform.Rotate(Vector3.up * RotationSpeed * Time.deltaTime);
    }

    private void SetVisible(bool visible)
    {
        foreach (var r in _renderers)
            r.enabled = visible;
    }
}
