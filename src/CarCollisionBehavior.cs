/*
 * Turns physical contacts and trigger entries into damage, crashes and notifications. Both paths
 * go through RegisterCollision. It lets the prop react, removes health unless Invincible is set,
 * crashes at zero, raises OnCollided with the new health and updates the engine smoke. Repair adds
 * health back and fires OnRepaired when health reaches full. _maxHealth is copied from Health in
 * Start, so the inspector value of Health is the maximum.
 */
using UnityEngine;
using System;
using Assets.Scripts.Car;

public class CarCollisionBehavior : MonoBehaviour {

    #region Events

    public delegate void Collided(CollideableProp.CollisionTypeEnum collisionType, CollideableProp.CollisionEffectEnum collisionEffect, Vector3 collisionPoint, float newHealth, float maxHealth);
    public delegate void Repaired();

    public event Collided OnCollided;
    public event Repaired OnRepaired;
    #endregion

    public float Health = 10f;
    public float CollisionForce = 10000f;
    public ParticleSystem EngineSmoke;
    public float MaxEngineSmokeAlpha = 1f;
	private ParticleSystem.VelocityOverLifetimeModule _engineSmokeVelocity;
    private float _maxHealth;
    private Rigidbody _rb;
    private WheelBehaviour[] _wheels;
    private bool _crashed = false;
    private ICarController _controller;
    private Vector3 _expPoint;
    private float _expRadius;

    #region Properties

    public bool IsRepaired
    {
        get
        {
            return Health  >= _maxHealth;
        }
    }

    /// <summary>
    /// Health as a fraction from 0 to 1; 4 of 10 gives 0.4.
    /// </summary>
    public float HealthPercent {
        get { return Mathf.InverseLerp(0, _maxHealth, Health); }
    }

    /// <summary>
    /// While set, collisions cause no damage but are still reported.
    /// </summary>
    public bool Invincible { get; set; }
    #endregion

    // Use this for initialization
    void Start () {
        _controller = GetComponent<ICarController>();
        _maxHealth = Health;
        _rb = GetComponent<Rigidbody>();
        _engineSmokeVelocity = EngineSmoke.velocityOverLifetime;
        _wheels = GetComponentsInChildren<WheelBehaviour>();
        AdjustEngineSmokeColor();
    }

    void OnCollisionEnter(Collision collision) {
        // Only the first contact point is used.
        RegisterCollision(collision.gameObject, collision.contacts[0].point);
    }

    void OnTriggerEnter(Collider other)
    {
        // Triggers give no contact point, so the car's own position is used.
        RegisterCollision(other.gameObject, transform.position);
    }

    /// <summary>
    /// Returns true once health is full. OnRepaired fires only on the call that reaches full; if
    /// health is already full, the method returns true without firing it.
    /// </summary>
    public bool Repair(float amount)
    {
        if (IsRepaired) {
            return true;
        }

        Health += amount;

        if (Health > _maxHealth) {
            Health = _maxHealth;
        }

        AdjustEngineSmokeColor();

        if (IsRepaired) {
            Health = _maxHealth;
            if (OnRepaired != null) {
                OnRepaired();
            }
            return true;
        }

        return false;
    }

    void RegisterCollision(GameObject go, Vector3 contactPoint){
        var letter = go.GetComponent<CollideableLetter>();
        // Letters are notified whether or not the object is also a prop.
        if (letter != null) letter.HitByCar();
        var col = go.GetComponent<CollideableProp>();

        if (col == null) {
            return;
        }
        
        col.HitByCar(_controller.Speed);

        if(col.CollisionDamage > 1f){
        _expPoint = contactPoint + Vector3.forward * 5f + Vector3.up * col.CollisionDamage;
        }

        // For a stop line, the reported point moves to the car's lane x, ground height and 13
        // units past the line's z; the controller uses this point as the braking target.
        if (col.CollisionType == CollideableProp.CollisionTypeEnum.StopLine)
        {
            var newContactPoint = go.transform.position;
            newContactPoint.y = 0;
            newContactPoint.x = transform.position.x;
            newContactPoint.z += 13f;
            contactPoint = newContactPoint;
        }

        if (!Invincible) {
            Health -= col.CollisionDamage;

            if (Health < 0f) {
                Health = 0f;
            }
        }

        // Crash runs before OnCollided, so listeners see a car that has already crashed.
        if (Health <= 0f) {
            Crash(contactPoint);
        }

        if (OnCollided != null) {
            OnCollided(col.CollisionType, col.CollisionEffect, contactPoint, Health, _maxHealth);
        }          

        AdjustEngineSmokeColor();
    }

    /// <summary>
    /// Runs only once. It hands the body to physics with gravity, pushes it up and forward, breaks
    /// some wheels and spawns dust 2 units above the contact point.
    /// </summary>
    void Crash(Vector3 contactPoint) {
        if (_crashed) {
            return;
        }

        _crashed = true;
        Health = 0f;
        _rb.isKinematic = false;
        _rb.useGravity = true;
        _rb.AddForce(new Vector3(0f, 4000f, 2000f), ForceMode.Force);
        ThrowWeels();
        EffectController.Instance.DustTrail(contactPoint + Vector3.up * 2f);
    }

    void AdjustEngineSmokeColor() {
        var color = EngineSmoke.startColor;
        // Smoke grows stronger as health drops. At 40% health, alpha is 0.6 times
        // MaxEngineSmokeAlpha and lifetime is 3.2 s; at full health, alpha is 0 and lifetime is
        // 0.5 s.
        color.a = Mathf.Lerp(MaxEngineSmokeAlpha, 0f, HealthPercent);
        EngineSmoke.startColor = color;

        EngineSmoke.startLifetime = Mathf.Lerp(5f, 0.5f, HealthPercent);
    }

    void AdjustEngineSmokeVelocity(){
        var velocityZ = _engineSmokeVelocity.z;
        // Smoke z speed is the body's z velocity divided by 20 and reversed, so it trails
        // backward.
        var smokePuffVelocity = _rb.velocity.z / 20f * -1f;
        velocityZ.constantMax = smokePuffVelocity;
        _engineSmokeVelocity.z = velocityZ;
    }

    void ThrowWeels() {
        foreach (var wheel in _wheels) {
            // Range(0, 3) on ints returns 0, 1 or 2; only 2 passes, so each wheel breaks with a
            // chance of one in three.
            if (UnityEngine.Random.Range(0, 3) > 1) {
                wheel.Break();
            }
        }
    }
}
