using System.Collections.Generic;
using CreativeSpore.SmartColliders;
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
}
