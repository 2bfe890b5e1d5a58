/*
 * Handles one wheel's effects and its break-off. Start finds the parent CarControllerBasic,
 * subscribes to its state changes and attaches a gravel trail to the car; Driving plays the trail
 * and, if SmokeOnAcceleration is set, starts tire smoke, while Braking stops the trail. Smoke
 * fades every half second until it is destroyed, and Break turns the wheel into a free physics
 * object.
 */
using Assets.Enum;
using Assets.Scripts.Car;
using DG.Tweening;
using UnityEngine;

public class WheelBehaviour : MonoBehaviour
{
    public float RotationSpeed = 1;
    public bool RotateDuringDriving;
    private Vector3 _rotation = new Vector3(-5, 0, 0);
    private bool _rotating;
    public float Radius = 1;
    private CarControllerBasic _car;
    public bool SmokeOnAcceleration;
    public float SmokeReductionRate = 1;
    private ParticleSystem _tireSmoke;
    private ParticleSystem _gravelSmoke;

    private void Awake()
    {
    }

    private void Fsm_Changed(CarState state)
    {
        switch (state)
        {
            case CarState.Driving:
                if (SmokeOnAcceleration)
                {
                    StartSmoke();
                }
                _gravelSmoke.Play();
                break;
            case CarState.Braking:
                _gravelSmoke.Stop();
                break;
            default:
                return;
        }
    }

    // Use this for initialization
    private void Start()
    {
        _car = GetComponentInParent<CarControllerBasic>();
        _car.Fsm.Changed += Fsm_Changed;
        PrepareGravel();
        if (SmokeOnAcceleration)
        {
            PrepareSmoke();
        }

    }

    private void PrepareGravel()
    {
        _gravelSmoke = EffectController.Instance.GravelTrail(transform.position);
        _gravelSmoke.transform.SetParent(_car.transform);
        // Translate works in the trail's own local space, moving it Radius units back along its
        // negative z axis.
        _gravelSmoke.transform.Translate(new Vector3(0, 0, -Radius));
    }

    private void PrepareSmoke()
    {
        if (_tireSmoke != null)
        {
            return;
        }
        _tireSmoke = EffectController.Instance.TireSmoke(transform.position);
        _tireSmoke.transform.SetParent(_car.transform);
    }

    private void StartSmoke()
    {
        PrepareSmoke();
        _tireSmoke.Play();
        InvokeRepeating("ReduceSmoke", 0.5f, 0.5f);
    }

    private void ReduceSmoke()
    {
        var emission = _tireSmoke.emission;
        var smoke = emission.rate;
        // Example: constantMax 10 with rate 1 reaches 0 after ten ticks, about 5 seconds after
        // StartSmoke given the 0.5 s delay and interval.
        smoke.constantMax -= SmokeReductionRate;
        emission.rate = smoke;
        if (smoke.constantMax <= 0)
        {
            StopSmoke();
        }
    }

    private void StopSmoke()
    {
        CancelInvoke("ReduceSmoke");
        Destroy(_tireSmoke.gameObject);
        // Cleared so PrepareSmoke creates a new system on the next Driving.
        _tireSmoke = null;
    }

    public void Break()
    {
        // The integer Range excludes its maximum, so rot is -45 to 44 degrees.
        var rot = Random.Range(-45, 45);
        var rotForce = Random.Range(-10, 10);
        var breakForce = new Vector3(rotForce, 2, 3);
        DOTween.To(() => RotationSpeed, x => RotationSpeed = x, 0, 2);
        gameObject.AddComponent<BoxCollider>();
        var rigidbody = gameObject.AddComponent<Rigidbody>();
        // Unparenting stops the wheel following the car.
        transform.SetParent(null);
        transform.Rotate(Vector3.up, rot);
        rigidbody.AddForce(breakForce);
    }
}
