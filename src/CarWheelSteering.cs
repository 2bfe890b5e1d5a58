/*
 * Drives a WheelCollider car. Each FixedUpdate applies motor torque and steer angle to the axles
 * in axleInfos and eases the wheel visuals toward the collider pose. Steer adds timed steering
 * impulses that Update counts down; when one runs out, auto-steering steers against the car's yaw.
 * Once the yaw is within MinRotationForReset of zero, the rotation snaps to identity. StartDriving
 * restores drag and centre of mass and schedules a centre-of-mass move after FullSpeedDuration;
 * StopDriving triples the drag, and motor torque drops to zero.
 */
using Assets;
using Assets.Config;
using UnityEngine;


using System.Collections.Generic;
using MonsterLove.StateMachine;
using UnityEngine.Serialization;

public class CarWheelSteering : MonoBehaviour
{
    public float NavForce = 2;
    [Tooltip("Steer for this amount of seconds in the chosen direction")]
    public float SteerImpulseTime = 0.5f;
    public float drivingMotorTorque = 500;
    public float FullSpeedDuration = 2;
    public List<AxleInfo> axleInfos;
    public float maxMotorTorque;
    public float maxSteeringAngle;
    public float MinRotationForReset = 0.1f;
    public float WheelVisualMovementSpeed = 3;
    private bool _isDriving;
    private Rigidbody _rigidbody;
    private WheelCollider[] _wheelColliders;
    private float _lastSteerImpulse;

    private SkidMarkBehavior _skidMarks;
    private float _leftSteeringSeconds;
    private float _rightSteeringSeconds;
    private float _startDrivingTime;
    private Vector3 _originalCenterofMass;
    private float _originalDrag;
    private bool _manualSteeringComplete;
    private bool _autoSteeringInProgress;

    public void StartDriving()
    {
        if (_isDriving) return;
        // Undoes the tripled drag left by StopDriving.
        _rigidbody.drag = _originalDrag;
        MoveCenterOfMassToDefault();
        Invoke("MoveCenterOfMassToFront", FullSpeedDuration);
        _isDriving = true;
        _startDrivingTime = Time.time;
    }

    private void DisableSkids()
    {
    }

    public void StopDriving()
    {
        if (!_isDriving) return;
        _isDriving = false;
        _rigidbody.drag = _originalDrag * 3;
    }

    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        _wheelColliders = GetComponentsInChildren<WheelCollider>();
        _originalCenterofMass = _rigidbody.centerOfMass;
        _originalDrag = _rigidbody.drag;
    }

    void Update()
    {
        ApplySteeringImpulseTimes();
    }

    public void FixedUpdate()
    {
        ApplyMotorAndSteering(MotorPower, Steering);
    }

    /// <summary>
    /// Gives maxMotorTorque for the first FullSpeedDuration seconds, then drivingMotorTorque.
    /// Started at t=10 with duration 2, full torque lasts until t=12.
    /// </summary>
    float MotorPower
    {
        get
        {
            if (!_isDriving)
                return 0;
            if (_startDrivingTime + FullSpeedDuration < Time.time)
            {
                return drivingMotorTorque;
            }
            return maxMotorTorque;
        }
    }

    float Steering
    {
        get
        {
			// Priority is left, then right, then auto, then straight. Steer clears the opposite
			// timer, so only one timer is positive at a time.
			if (_leftSteeringSeconds > 0)
                return maxSteeringAngle * -1;
			else if (_rightSteeringSeconds > 0)
                return maxSteeringAngle;
            else if (_autoSteeringInProgress)
                return AutoSteerByRotation();
            else
                return 0;
        }
    }

    void ApplySteeringImpulseTimes()
    {
		AdjustManualSteeringSeconds(ref _leftSteeringSeconds);
		AdjustManualSteeringSeconds(ref _rightSteeringSeconds);
    }

    /// <summary>
    /// Counts a timer down by the frame time; once it drops below zero, it is clamped and
    /// auto-steering starts.
    /// </summary>
    void AdjustManualSteeringSeconds(ref float seconds)
    {
		if (seconds > 0)
        {
            _manualSteeringComplete = false;
            seconds = seconds - Time.deltaTime;
			if (seconds < 0)
            {
				seconds = 0;
                _manualSteeringComplete = true;
                _autoSteeringInProgress = true;
            }
        }
    }

    public void Steer(bool left)
    {
        if (left)
        {
            // Taps in the same direction add up: two taps with SteerImpulseTime 0.5 steer for 1 s.
            _leftSteeringSeconds += SteerImpulseTime;
            _rightSteeringSeconds = 0;
        }
        else
        {
            _rightSteeringSeconds += SteerImpulseTime;
            _leftSteeringSeconds = 0;
        }
    }

    float AutoSteerByRotation()
    {
        // Unity reports yaw as 0–360, so a small left turn reads near 360.
        float rotY = transform.rotation.eulerAngles.y;
        if (rotY < MinRotationForReset || rotY > 360-MinRotationForReset)
        {
            ResetCarRotation();
            return 0;
        }
        // With maxSteeringAngle 30, a yaw of 15 gives p 0.5 and a steer of -15. A yaw of 345 gives
        // +15. Past 30 degrees either way, InverseLerp clamps p to 1.
        if (rotY > 0 && rotY <= 180)
        {
            //right
            float p = Mathf.InverseLerp(0, maxSteeringAngle, rotY);
            return maxSteeringAngle * -1 * p;
        }
        else if (rotY > 180)
        {
            // too much to the left
            float p = Mathf.InverseLerp(360, 360 - maxSteeringAngle, rotY);
            return maxSteeringAngle * p;
        }
        return 0;
    }

    void MoveCenterOfMassToDefault()
    {
        _rigidbody.centerOfMass = _originalCenterofMass;
    }

    void MoveCenterOfMassToFront()
    {
        // Sets a fixed local point (0, -0.05, 0), whatever the original centre of mass was.
        _rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);
    }

    void ApplyMotorAndSteering(float motor, float steering)
    {
        foreach (AxleInfo axleInfo in axleInfos)
        {
            if (axleInfo.steering)
            {
                axleInfo.leftWheel.steerAngle = steering;
                axleInfo.rightWheel.steerAngle = steering;
            }
            if (axleInfo.motor)
            {
                axleInfo.leftWheel.motorTorque = motor;
                axleInfo.rightWheel.motorTorque = motor;
            }


            ApplyLocalPositionToVisuals(axleInfo.leftWheel, axleInfo.leftWheelVisual);
            ApplyLocalPositionToVisuals(axleInfo.rightWheel, axleInfo.rightWheelVisual);
        }
    }
    /// <summary>
    /// Only the rotation is eased, by at most WheelVisualMovementSpeed degrees per second; the
    /// pose's position is not applied.
    /// </summary>
    public void ApplyLocalPositionToVisuals(WheelCollider collider, Transform visualWheel)
    {
        Vector3 position;
        Quaternion rotation;
        collider.GetWorldPose(out position, out rotation);
        visualWheel.transform.rotation = Quaternion.RotateTowards(visualWheel.transform.rotation, rotation, Time.deltaTime*WheelVisualMovementSpeed);
    }

    void LogWheelInfo()
    {
        var log = "RPM: ";
        var index = 1;
        foreach (var wheel in _wheelColliders)
        {
            // Per collider: 1-based index, rpm, steer angle in parentheses, then motor torque.
            log += (index + " [" + wheel.rpm + " (" + wheel.steerAngle + ") " + wheel.motorTorque + "] ");
            index++;
        }
        Debug.Log(log);
    }

    /// <summary>
    /// Ends auto-steering and zeroes yaw, spin, angular drag and the colliders' steer angles.
    /// </summary>
    void ResetCarRotation()
    {
        _autoSteeringInProgress = false;
        _rigidbody.transform.rotation = Quaternion.identity;
        _rigidbody.angularVelocity = Vector3.zero;
        _rigidbody.angularDrag = 0;
        foreach (var wheel in _wheelColliders)
        {
            wheel.steerAngle = 0;
        }
    }



}
