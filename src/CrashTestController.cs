/*
 * Drives a crash test. After a one-second delay it starts the test car and listens for its state
 * changes. Half a second after the car enters the Crash state, the finish line is shown and
 * measures the drivers' positions.
 */
using System.Linq;
using Assets.Enum;
using Assets.Scripts.Car;
using UnityEngine;

public class CrashTestController : MonoBehaviour
{
    public FinishLineBehaviour FinishLine;
    private ICarController _carController;

    void Awake()
    {
        // The finish line stays hidden until MeasureLine shows it.
        FinishLine.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start() {
        Invoke("DelayedStart", 1);
    }

    private void DelayedStart()
    {
        // We need to do this to get things initialized... somehow.
        _carController = GetComponent<TestCarController>().CarController;
        _carController.StartDriving();
        // The subscription follows StartDriving, so only state changes after driving begins are
        // seen.
        _carController.Fsm.Changed += CarController_OnStateChanged;
    }


    private void CarController_OnStateChanged(CarState newState)
    {
        if (newState == CarState.Crash)
        {
            // The half-second delay gives the drivers time to move before measuring starts.
            Invoke("MeasureLine", .5f);
        }
    }

    private void MeasureLine()
    {
        FinishLine.gameObject.SetActive(true);
        GameObject[] driverObjects = _carController.GetDriverz();
        // Each driver's tracked point is the transform of the first Rigidbody found under it, so
        // every driver object needs one.
        Transform[] driverRoots = driverObjects
            .Select(o => o.GetComponentInChildren<Rigidbody>().transform)
            .ToArray();
        FinishLine.TargetPositions = driverRoots;

        FinishLine.StartMeasuring();
    }
}
