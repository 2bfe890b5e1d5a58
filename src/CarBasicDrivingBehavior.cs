/*
 * Moves the car by writing the transform position each physics step, not through rigidbody forces.
 * Speed eases toward TopSpeed, and TopSpeed creeps upward whenever Speed has caught up with it.
 * Sideways position eases toward a target lane. Brake sets TopSpeed to 0, which switches to
 * gliding onto a stop target and then halting. Distance is reported through an event in whole
 * metres. FixedUpdate does nothing until StartDriving has set _isDriving.
 */
using UnityEngine;
using System;
using Assets.Enum;

public class CarBasicDrivingBehavior : MonoBehaviour {

    /// <summary>
    /// Used directly as units per second added to z each step.
    /// </summary>
    [Tooltip("Top Speed in KM/H")]
    public float TopSpeed = 100f;

    public float Accelleration = 10f;
    /// <summary>
    /// Used both as the sideways slide speed in units per second and as the TopSpeed change per
    /// speed-multiplier step.
    /// </summary>
    private const float _smoothLaneChange = 10f;

    #region Events

    /// <summary>
    /// meterAdded is the number of whole metres passed since the last event; totalMeter is the
    /// floored z position.
    /// </summary>
    public delegate void DistanceDrivenChanged(int meterAdded, int totalMeter);

    public event DistanceDrivenChanged OnDistanceDrivenChanged;
    #endregion
    
    private bool _isDriving = false;
    private Rigidbody _rigidbody;
    private float _lastPosZ;
    private int _totalDistanceDriven = 0;
    private float _topSpeedOriginal;
    private Vector3 _stopTarget;
    private float _accellerationOriginal;

    #region Properties
    
    public float DistanceTravelled { get; private set; }
    private float _speedMultiplier;
    private float _targetLane;

    public float Speed { get; private set; }

    /// <summary>
    /// Lane is x doubled, so x = 3 gives Lane 6.
    /// </summary>
    public float Lane { get { 
            return transform.position.x * 2f; 
        } }

    /// <summary>
    /// 200 divided by Accelleration; the default of 10 gives 20.
    /// </summary>
    public float AccellerationTo100Kmh {
        get
        {
            return 200f / Accelleration;
        }
    }

    #endregion

    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        // TopSpeed is kept so StartDriving can undo speed changes and braking.
        _topSpeedOriginal = TopSpeed;
        _accellerationOriginal = Accelleration;
    }
        
    void FixedUpdate () {        
        if (!_isDriving) {
            return;
        }

        UpdateForwardForce ();
        UpdateSidewardForce ();

        UpdateDrivingDistance ();
    }

    /// <summary>
    /// Lowers Speed directly, with no lower bound here.
    /// </summary>
    public void HitObstacle(float damage){
        Speed -= damage;
    }

    public void SpeedUp(){
        AdjustSpeedMulti (1f);
    }

    public void SpeedDown(){
        AdjustSpeedMulti (-1f);
    }

    /// <summary>
    /// Clamps the multiplier to 0..2 and applies only the step actually taken. Going from 1 to 2
    /// adds 10 to TopSpeed and 5 to Speed; a SpeedUp already at 2 changes nothing.
    /// </summary>
    void AdjustSpeedMulti(float multi){
        var previousMulti = _speedMultiplier;
        _speedMultiplier += multi;

        if (_speedMultiplier > 2f) {
            _speedMultiplier = 2f;
        }

        if (_speedMultiplier < 0f) {
            _speedMultiplier = 0f;
        }

        var deltaMulti = _speedMultiplier - previousMulti;
        TopSpeed += _smoothLaneChange * deltaMulti;
        Speed += 5f * deltaMulti;
    }

    /// <summary>
    /// With TopSpeed at 0, UpdateForwardForce stops moving forward and glides to stopTarget
    /// instead.
    /// </summary>
    public void Brake(Vector3 stopTarget){
        TopSpeed = 0f;
        _stopTarget = stopTarget;
    }

    void UpdateForwardForce(){
        // Make sure we reach Speed = Top Speed
        if (Speed != TopSpeed && TopSpeed > 0f) 
        {
            // Below TopSpeed the car gains Accelleration per second; above it, such as after a
            // SpeedDown, it slows five times as fast.
            float accell = Speed < TopSpeed ? Accelleration * Time.deltaTime: Accelleration * 5f * Time.deltaTime;
            Speed = Mathf.MoveTowards (Speed, TopSpeed, accell);
        }

        if (TopSpeed > 0f) {
            var meterPerSec = new Vector3 (0f, 0f, Speed * Time.deltaTime);
            transform.position += meterPerSec;

            // deep cars accelerate automatically a little bit
            if(Speed == TopSpeed){
                // Once Speed matches, TopSpeed rises by a constant each step, so Speed keeps
                // chasing a slowly growing limit.
                TopSpeed += GameConstants.Driving.TopSpeedIncrease;
            }
        }

        // While braking, the car moves toward the stop target at 20 units per second.
        if (TopSpeed == 0f && transform.position != _stopTarget) {
            transform.position = Vector3.MoveTowards (transform.position, _stopTarget, 20f* Time.deltaTime);                 
        }

        // MoveTowards lands exactly on the target, so this equality check ends the glide by
        // zeroing Speed and stopping.
        if(transform.position == _stopTarget){
            Speed = 0f;
            StopDriving();
        }
    }

    void UpdateSidewardForce(){
        // MoveTowards lands exactly on the target x, so the slide stops once it arrives.
        if (transform.position.x == _targetLane) {
            return;
        }

        var currentPos = transform.position;
        transform.position = Vector3.MoveTowards (currentPos, new Vector3(_targetLane, currentPos.y, currentPos.z), Time.deltaTime * _smoothLaneChange);
    }

    public void StartDriving()
    {
        TopSpeed = _topSpeedOriginal;
        _speedMultiplier = 0f;
        // Begins at 1/25 of top speed, so 100 gives 4.
        Speed = TopSpeed / 25;
        // The target lane starts at the current x, so there is no sideways drift until SwitchLane
        // is called.
        _targetLane = transform.position.x;
        transform.eulerAngles = new Vector3 (0, 0, 0);
        _isDriving = true;
    }

    public void StopDriving() {
        _isDriving = false;
    }

    void UpdateDrivingDistance(){
        DistanceTravelled += transform.position.z - _lastPosZ;
        _lastPosZ = transform.position.z;

        // Raises the event only when z passes a new whole metre. Going from z 12.3 to 14.1 reports
        // 2 added and a total of 14.
        int basicDistance = (int) Math.Floor (_lastPosZ);
        if (basicDistance > _totalDistanceDriven) {
            int distanceAdded = basicDistance - _totalDistanceDriven;
            _totalDistanceDriven = basicDistance;

            if (OnDistanceDrivenChanged != null) {
                OnDistanceDrivenChanged (distanceAdded, _totalDistanceDriven);
            }
        }
    }

	/// <summary>
	/// Returns the position one LaneSize to the right, or to the left when direction is Left.
	/// </summary>
	public Vector3 GetAdjacentLane(Direction direction){
		var target = new Vector3 (GameConstants.LaneSize, 0f);
		if (direction == Direction.Left) {
			target *= -1f;
		}

		return transform.position + target;
	}

	public void SwitchLane(Direction direction){
        var target = new Vector3(GameConstants.LaneSize, 0f);
        if (direction == Direction.Left)
        {
            target *= -1f;
        }

        // Targets accumulate, so two quick switches move the car two lanes even before the first
        // slide ends.
        _targetLane += target.x;
    }
}
