/*
 * Turns a zombie into a ragdoll that is blown away when struck. This happens on a collision with a
 * collider tagged Car, or on entering any trigger. The zombie is replaced through CharTransformer,
 * an explosion force is applied from just under it, and the car-hit effect plays at its position.
 */
using Assets.Enum;
using Assets.Scripts.Misc;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ZombieCarHitBehavior : MonoBehaviour
{
    private CharTransformer _charTransformer;
    private string _skin;
    public float ExplosionForce = 1f;
    public float ExplosionRadius = 1f;
    public float UpwardsModifier = 1f;
    private EffectController _effects;

    void Awake()
    {
        _charTransformer = GetComponent<CharTransformer>();
    }

    void Start()
    {
        _effects = ServiceLocator.GetEffectController();
    }

    void Update()
    {

    }

    private void ThrowRagdoll()
    {
        var target = _charTransformer.ChangeType(CharType.Ragdoll);
        // Translate works in local space by default, so the ragdoll is lifted one unit along its
        // own up axis.
        target.transform.Translate(Vector3.up);
        var rb = target.GetComponentInChildren<Rigidbody>();
        // The force source sits half a unit below the zombie, so the push points upward as well as
        // outward.
        var forcesource = transform.position + new Vector3(0f, -.5f);
        rb.AddExplosionForce(ExplosionForce, forcesource, ExplosionRadius, UpwardsModifier);
        _effects.CarHit(transform.position);
    }


    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Car"))
        {
            ThrowRagdoll();
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Any trigger causes the throw, with no tag check.
        ThrowRagdoll();
    }

    private void FixedUpdate()
    {

    }
}
