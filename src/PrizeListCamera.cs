/*
 * Moves the camera along the line from StartPoint to EndPoint. Without a preset target, it bounces
 * between the two ends. After SetTarget, it stops at a chosen fraction along the line. Start saves
 * the original camera pose, which StopAndRestoreCamPos puts back.
 */
using UnityEngine;
using Assets.Enum;

public class PrizeListCamera : MonoBehaviour {

    public GameObject StartPoint;
    public GameObject EndPoint;
    public Camera Cam;
    public float Speed = 1f;
    public Vector3 CamRotation;

    private bool _moving = false;
    private bool _directionDown = true;
    private Vector3 _target;
    private bool _hasSetTarget = false;
    private Vector3 _originalCamPos;
    private Quaternion _originalCamRot;


	// Use this for initialization
	void Start () {
        _originalCamPos = Cam.transform.position;
        _originalCamRot = Cam.transform.rotation;
	}

    void FixedUpdate()
    {
        if (_moving)
        {
            Cam.transform.position = Vector3.MoveTowards(Cam.transform.position, _target, Time.deltaTime * Speed);
            // Turning around at an end happens only when no target was set, so a set target is a
            // final resting point.
            if (Cam.transform.position == _target && !_hasSetTarget)
            {
                _directionDown = !_directionDown;
                _target = _directionDown ? EndPoint.transform.position : StartPoint.transform.position;
            }
        }
    }   

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(StartPoint.transform.position, EndPoint.transform.position);
    }

    public void SetTarget(float target)
    {
        // The fraction runs from 0 at StartPoint to 1 at EndPoint; 0.5 is the midpoint.
        _target = Vector3.Lerp(StartPoint.transform.position, EndPoint.transform.position, target);
        _hasSetTarget = true;
    }

    public void StartMoving()
    {
        // Each run starts from StartPoint with a fixed rotation, heading to EndPoint unless a
        // target was set.
        Cam.transform.rotation = Quaternion.Euler(CamRotation);
        Cam.transform.position = StartPoint.transform.position;
        if (!_hasSetTarget)
        {
            _target = EndPoint.transform.position;
        }
        _moving = true;
    }

    internal void StopAndRestoreCamPos()
    {
        _moving = false;
        Cam.transform.position = _originalCamPos;
        Cam.transform.rotation = _originalCamRot;
    }
}
