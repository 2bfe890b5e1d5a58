/*
 * Drives a car without a state machine. A crash event stops driving and disables input, and each
 * frame any pending lane-switch request is applied and then cleared.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

    private CarDrivingBehavior _drivingBehavior;
    private CarInputBehavior _inputBehavior;
    private CarCrashBehavior _crashBehavior;

	void Awake () {
        _drivingBehavior = GetComponent<CarDrivingBehavior>();
        _inputBehavior = GetComponent<CarInputBehavior>();
        _crashBehavior = GetComponent<CarCrashBehavior>();
        _crashBehavior.OnCrashed += OnCrashed;
    }
	
	void Start () {
	
	}
	
	void Update () {
        ProcessInputs();
    }

    void OnCrashed() {
        _drivingBehavior.StopDriving();
        _inputBehavior.enabled = false;
    }

    void ProcessInputs() {
        if (_inputBehavior.IsDirty) {
            // Lane switches here are not checked against any boundary penalty.
            _drivingBehavior.SwitchLane(_inputBehavior.CurrentDirection);
            _inputBehavior.ResetDirtyFlag();
        }
    }   
}
