/*
 * Once a second while enabled, returns this object to the Lean pool when the car has moved more
 * than DespawnDistance past it along z.
 */
using Assets.Scripts.Car;
using Assets.Scripts.Misc;
using Lean;
using UnityEngine;

public class LeanDespawnOutOfRange : MonoBehaviour
{
	public int DespawnDistance = 10;
	private ICarController _car;

	void Start ()
	{
		_car = ServiceLocator.GetCarController ();
	}

	void OnEnable ()
	{
		// The one-second delay lets Start assign the car before the first check runs.
		InvokeRepeating ("CheckDespawnDistance", 1, 1);
	}

	void OnDisable ()
	{
		CancelInvoke ("CheckDespawnDistance");
	}

	private void CheckDespawnDistance ()
	{
		// A positive value means the car is ahead of this object on z; objects still ahead of the
		// car give negative values and stay.
		float currentDistance = _car.GameObject.transform.position.z - this.transform.position.z;
		if (currentDistance > DespawnDistance) {
			LeanPool.Despawn (this.gameObject);
		}
	}
}
