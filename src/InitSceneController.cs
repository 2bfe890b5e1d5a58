using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


/// <summary>
/// Holds the car, pathfinding graph and waiting drivers used to set up the start scene.
/// </summary>
public class InitSceneController : MonoBehaviour
{

    private AstarPath AstarPath;
    private GameObject Car;

    public LayerMask FloorLayer;

    private List<Vector3> _possibleDriverPositions = new List<Vector3>();

    private int _pathCompleteCount = 0;

    private int _driverCount = 0;
    private List<GameObject> _drivers = new List<GameObject>();

    public void PrepareScene(GameObject car, AstarPath astar)
    {
        AstarPath = astar;
        Car = car;
        foreach (var driver in car.GetComponent<Assets.Scripts.Car.ICarController>().GetDriverz())
            if (driver != null) _drivers.Add(driver);
    }


    /// <summary>
    /// Overwrites the Animsettings to ensure a proper driving behaviour
    /// </summary>
    public void PrepareDriving()
    {
        var i = 0;
        foreach (var driver in _drivers)
        {
            driver.GetComponentInChildren<RandomWaitingDriverAnimation>().enabled = false;
            var animator = driver.GetComponentInChildren<Animator>();
            animator.speed = 4;
            animator.SetInteger("Animation_int", 6);

            // The index passed is the driver's position in _drivers, so the list must not change
            // while removal runs.
            StartCoroutine("RemoveDriver", i);
            ++i;
        }

    }

    // Each driver plays its leaving animation a moment longer than the one before; the last one
    // hands them all back to the car, which takes them in (HideDriverz).
    private System.Collections.IEnumerator RemoveDriver(int index)
    {
        yield return new WaitForSeconds(0.25f * (index + 1));
        if (index == _drivers.Count - 1) Car.GetComponent<Assets.Scripts.Car.ICarController>().ShowDrivers(false, false);
    }
}
