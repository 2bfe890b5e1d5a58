/*
 * Moves a car forward by translation on each physics step while driving, and shifts it sideways
 * for lane changes. It tilts a mesh object toward the shift and reports whole metres of forward
 * progress to OnDistanceDrivenChanged listeners. StartDriving zeroes the rotation and enables the
 * FixedUpdate steps; StopDriving halts them and levels the mesh. SwitchLane adds sideways distance
 * to SideForce, which is used up at SwapLaneSpeed per second. When SideForce reaches zero, a
 * delayed ResetTilt sets the tilt back to None unless another lane change has started.
 */
using UnityEngine;


using Assets.Enum;
using UnityEngine.Serialization;


public class CarDrivingBehavior : MonoBehaviour
{
    private bool _isDriving;
    /// <summary>
    /// meterAdded is the whole-metre gain since the last report; totalMeter is the floor of the
    /// current z.
    /// </summary>
    public delegate void DistanceDrivenChanged(int meterAdded, int totalMeter);
    public float CurrentSpeed;
    /// <summary>
    /// Sum of z changes between steps; _lastPosZ starts at 0, so the first step adds the full
    /// starting z.
    /// </summary>
    public float DistanceTravelled;
    public float Speed = 1f;
    private Rigidbody _rigidbody;
    private float _lastPosZ;
    private int _totalDistanceDriven;
    public float LaneSize = 1f;
    public float TopSpeed = 10f;
    /// <summary>
    /// Sideways distance still to move, in units; negative means left.
    /// </summary>
    public float SideForce;
    public float SwapLaneSpeed = 1f;
    [Tooltip("x seconds after last sidemovement reset tilt to 0")]
    public float ResetTiltDelay = 0.2f;
    /// <summary>
    /// True from SwitchLane until SideForce is used up; ResetTilt does nothing while it is set.
    /// </summary>
    private bool sideMovement;
    public float SideRotationSpeed = 50f;
    private float _sideRotation;
    public float MaxSidewardRotation = 45f;
    public GameObject meshObject;
    private float SideForceCenter;
    public float SwapLaneSpeedScale = 5f;
    private float _targetScale;
    private bool scaleUp = true;

    private enum TiltEnum
    {
        None,
        Left,
        Right
    }
    private TiltEnum Tilt;
    public event DistanceDrivenChanged OnDistanceDrivenChanged;

    void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    void Start()
    {
    }

    void FixedUpdate()
    {
        if (!_isDriving) return;
        UpdateForwardForce();
        UpdateSidewardForce();
        UpdateSidewardRotation();
        UpdateDrivingDistance();
    }

    private void UpdateForwardForce()
    {
        var force = transform.forward;
        // Translate works in local space by default; StartDriving zeroes the rotation, so this
        // runs along world z.
        transform.Translate(force * Speed * Time.deltaTime);
    }

    public void StartDriving()
    {
        transform.eulerAngles = new Vector3(0, 0, 0);
        _isDriving = true;
    }

    public void StopDriving()
    {
        _isDriving = false;
        sideMovement = false;
        ResetTilt();
        // Set directly, so the mesh is level at once instead of easing back.
        meshObject.transform.eulerAngles = new Vector3(0, 0, 0);
    }

    private void UpdateDrivingDistance()
    {
        // Example: z goes from 3.4 to 5.2 with a total of 3, so meterDriven is 5 and listeners get
        // (2, 5). Moving backward never lowers the total.
        DistanceTravelled += _rigidbody.transform.position.z - _lastPosZ;
        _lastPosZ = _rigidbody.transform.position.z;
        var meterDriven = Mathf.FloorToInt(_lastPosZ);
        if (meterDriven > _totalDistanceDriven)
        {
            var meterAdded = meterDriven - _totalDistanceDriven;
            _totalDistanceDriven = meterDriven;
            if (OnDistanceDrivenChanged != null)
            {
                OnDistanceDrivenChanged.Invoke(meterAdded, _totalDistanceDriven);
            }
        }
    }

    private void UpdateSidewardForce()
    {
        if (SideForce != 0)
        {
            var force = new Vector3(SideForce, 0);
            // Each step is capped at SwapLaneSpeed*deltaTime. With SideForce 1, speed 1 and dt
            // 0.02, SideForce drops to 0.98. MoveTowards returns the target exactly when within
            // reach, so SideForce ends at exactly 0.
            var newForce = Vector3.MoveTowards(Vector3.zero, force, SwapLaneSpeed * Time.deltaTime);
            SideForce -= newForce.x;
            transform.Translate(newForce);
        }
        else if (sideMovement)
        {
            sideMovement = false;
            // The delay keeps the tilt briefly after a move; a lane change during the delay sets
            // sideMovement again and blocks the reset.
            Invoke("ResetTilt", ResetTiltDelay);
        }
    }

    private void ResetTilt()
    {
        if (sideMovement) return;
        Tilt = TiltEnum.None;
    }

    private void UpdateSidewardRotation()
    {
        if (Tilt == TiltEnum.Left)
        {
            // MoveTowardsAngle handles the 0/360 wrap, so a reading of 350 counts as -10 degrees.
            var newRot = Mathf.MoveTowardsAngle(meshObject.transform.eulerAngles.z, MaxSidewardRotation, Time.deltaTime * SideRotationSpeed);
            meshObject.transform.eulerAngles = new Vector3(0, 0, newRot);
        }
        if (Tilt == TiltEnum.Right)
        {
            var newRot = Mathf.MoveTowardsAngle(meshObject.transform.eulerAngles.z, MaxSidewardRotation * -1, Time.deltaTime * SideRotationSpeed);
            meshObject.transform.eulerAngles = new Vector3(0, 0, newRot);
        }
        if (Tilt == TiltEnum.None)
        {
            var newRot = Mathf.MoveTowardsAngle(meshObject.transform.eulerAngles.z, 0, Time.deltaTime * SideRotationSpeed);
            meshObject.transform.eulerAngles = new Vector3(0, 0, newRot);
        }
    }
    /// <summary>
    /// _targetScale shrinks by the current extra width on each call, not by the step size, and
    /// scaleUp keeps easing back to one until the scale is exactly one.
    /// </summary>
    private void UpdateSidewardScale()
    {
        if (_targetScale > 0)
        {
            var scale = new Vector3(1 + _targetScale, 1, 1);
            var newScale = Vector3.MoveTowards(transform.localScale, scale, SwapLaneSpeedScale * Time.deltaTime);
            transform.localScale = newScale;
            _targetScale -= (newScale.x - 1);
            scaleUp = true;
        }
        else if (scaleUp)
        {
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one, SwapLaneSpeedScale * Time.deltaTime);
            if (transform.localScale == Vector3.one) scaleUp = false;
        }
    }

    /// <summary>
    /// Calls add up: two left presses with LaneSize 1 give SideForce -2. Left then right cancels to
    /// 0 but leaves the tilt at Right.
    /// </summary>
    public void SwitchLane(Direction direction)
    {
        if (direction == Direction.Left)
        {
            SideForce -= LaneSize;
            _targetScale += LaneSize;
            _sideRotation = 45;
            Tilt = TiltEnum.Left;
        }
        else
        {
            SideForce += LaneSize;
            _targetScale += LaneSize;
            _sideRotation = -45;
            Tilt = TiltEnum.Right;
        }
        sideMovement = true;
    }
}
