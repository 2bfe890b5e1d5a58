/*
 * Configures a car for tests from Inspector enum lists. Awake fetches the car's controller so
 * other scripts can read CarController, and Start converts the driver and weapon enums to their
 * names and hands them to the car.
 */
using System.Collections.Generic;
using Assets.Enum;
using Assets.Scripts.Car;
using UnityEngine;

public class TestCarController : MonoBehaviour
{
    public GameObject Car;

    // These will be parsed into their string representation for the actual usage from code.
    public Driver[] DriverIds;
    /// <summary>
    /// Converted to names the same way as DriverIds.
    /// </summary>
    public Weapon[] WeaponIds;

    private ICarController _car;
    public ICarController CarController { get { return _car; } }

    void Awake()
    {
        // Fetched in Awake so CarController is set before other scripts use it in Start.
        _car = Car.GetComponent<ICarController>();
    }

    // Use this for initialization
    void Start()
    {
        List<string> driverList = new List<string>();
        foreach (Driver driverEnum in DriverIds)
        {
            // Enum.GetName yields the member name; a value with no named member gives null.
            string driverId = System.Enum.GetName(typeof(Driver), driverEnum);
            driverList.Add(driverId);
        }

        List<string> weaponList = new List<string>();
        foreach (Weapon weaponEnum in WeaponIds)
        {
            string weaponId = System.Enum.GetName(typeof(Weapon), weaponEnum);
            weaponList.Add(weaponId);
        }

        // Drivers and weapons are passed as parallel arrays in Inspector order.
        _car.SetDriverz(driverList.ToArray(), weaponList.ToArray());
    }
}
