/*
 * Acts as the ICarController for a wheel-physics car, linking CarInputBehavior, CarWheelSteering
 * and CarCollisionBehavior through a CarState status. Each frame it passes published input
 * directions to the steering as impulses. It makes a crashed car kinematic once forward speed
 * drops below 0.5, and moves a stopped car to Repaired when collisions report it repaired.
 * StartDriving sets Accelerating, then Driving after 2 seconds unless the status has changed
 * meanwhile. The driver members do nothing and GetDriverz returns null.
 */
using Assets;
using Assets.Scripts.Car;
using Assets.Scripts.Enum;
using Assets.Scripts.Misc;
using UnityEngine;

using MonsterLove.StateMachine;

using Assets.Enum;
using UnityEngine.Serialization;

[RequireComponent(typeof(CarInputBehavior))]
public class WheelCarController : MonoBehaviour, ICarController {

	private Rigidbody _rigidbody;
	private CarInputBehavior _input;
	private CarCollisionBehavior _collisions;
	private CarWheelSteering _carWheelSteering;
	public ParticleSystem[] TireSmokes;
    public SkidMarkBehavior[] SkidMarks;
	private CarState _status;

    public GameObject GameObject { get { return gameObject; } }
    /// <summary>
    /// World z of the car, not a distance accumulated from a start point.
    /// </summary>
    public float TotalDistance { get { return transform.position.z; } }
    public float Speed { get { return _rigidbody.velocity.z; } }

    public event Collided OnCollided;
    public float Damage { get{ return _collisions.HealthPercent; } }
    public StateMachine<CarState> Fsm { get; private set; }
    
    // Use this for initialization
    void Awake () {
		_rigidbody = GetComponent<Rigidbody>();
		_input = GetComponent<CarInputBehavior>();
		_collisions = GetComponent<CarCollisionBehavior>();
		_collisions.OnCollided += CarCollisionBehavior_OnCollided;
		_carWheelSteering = GetComponent<CarWheelSteering>();
		// Input stays off until DisableTireSmoke turns it on when the status becomes Driving or
		// Stopped.
		_input.enabled = false;
	}

    void Start()
    {
    }

    // Update is called once per frame
	void Update () {
	    TransferInputToWheels();
	    if (_status == CarState.Crash)
	    {
	        // Any forward speed below 0.5, including reversing, counts as stopped.
	        if (_rigidbody.velocity.z < 0.5f)
	        {
	            _rigidbody.isKinematic = true;
	            SetCarStatus(CarState.Stopped);
	        }
	    }
		if (_status == CarState.Stopped && _collisions.IsRepaired)
		{
			SetCarStatus(CarState.Repaired);
		}
	}

    public void StartDriving()
    {
        _rigidbody.isKinematic = false;
        _carWheelSteering.StartDriving();
        SetCarStatus(CarState.Accelerating);
        Invoke("SetToDriving", 2);
    }

    void SetToDriving()
    {
        // A crash in the meantime keeps its status.
        if (_status != CarState.Accelerating) return;
        SetCarStatus(CarState.Driving);
    }

    public void StopDriving()
    {
        CancelInvoke("SetToDriving");
        _carWheelSteering.StopDriving();
        _input.enabled = false;
    }

    void SetCarStatus(CarState newState)
    {
        // Effects switch before the status is stored. Repaired matches no case and changes no
        // effects.
        ActivateFeaturesByNewStatus(newState);
        _status = newState;
    }

    void ActivateFeaturesByNewStatus(CarState newState)
    {
        switch (newState)
        {
            case CarState.Accelerating:
            case CarState.Crash:
                EnableSkidMarks();
                EnableTireSmoke();
                break;
            case CarState.Driving:
            case CarState.Stopped:
                DisableSkidMarks();
                DisableTireSmoke();
                break;
        }
    }

    void EnableTireSmoke()
    {
        foreach (var tire in TireSmokes)
        {
            tire.Play();
        }
    }
    void DisableTireSmoke()
    {
        // Enabling input lives here, so each switch to Driving or Stopped turns player input on.
        _input.enabled = true;
        foreach (var tire in TireSmokes)
        {
            tire.Stop();
        }
    }
    void EnableSkidMarks()
    {
        foreach (var mark in SkidMarks)
        {
            mark.enabled = true;
        }
    }
    void DisableSkidMarks()
    {
        foreach (var mark in SkidMarks)
        {
            mark.enabled = false;
        }
    }

	private void CarCollisionBehavior_OnCollided(CollideableProp.CollisionTypeEnum collisionType, CollideableProp.CollisionEffectEnum collisionEffect, Vector3 collisionPoint, float newHealth, float maxHealth)
	{
		// Damage reads HealthPercent; zero or below crashes the car. Listeners get the event in
		// every case.
		if (Damage <= 0)
	    {
	        SetCarStatus(CarState.Crash);
	        _carWheelSteering.StopDriving();
	    }

	    if (OnCollided != null)
	    {
	        OnCollided(collisionType, collisionEffect, collisionPoint, newHealth, maxHealth);
	    }
	}

	private void TransferInputToWheels()
	{
		if (_input.IsDirty)
		{
			// Any direction other than Left steers right; clearing the flag makes each published
			// command give one impulse.
			_carWheelSteering.Steer(_input.CurrentDirection == Direction.Left);
			_input.ResetDirtyFlag();
		}
	}

    public void ShowDrivers(bool visible, bool fightMode)
    {
    }

    public void SetDriverz(string[] ids, string[] weaponIds)
    {
    }

    public GameObject[] GetDriverz()
    {
        return null;
    }

    public void SetTransparent(bool transparent)
    {
    }
}
