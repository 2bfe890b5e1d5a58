using UnityEngine;

/// <summary>
/// Tells its car once that it has crashed: on the first collision with anything but a pickup.
/// Pickups, coins among them, are driven through.
/// </summary>
public class CarCrashBehavior : MonoBehaviour
{
    public delegate void Crashed();

    public event Crashed OnCrashed;

    private bool _crashed;

    void OnCollisionEnter(Collision collision)
    {
        if (_crashed)
            return;

        var prop = collision.gameObject.GetComponent<CollideableProp>();
        if (prop != null && prop.CollisionEffect == CollideableProp.CollisionEffectEnum.Pickup)
            return;

        _crashed = true;
        if (OnCrashed != null)
            OnCrashed();
    }
}
