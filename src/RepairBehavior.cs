/*
 * While enabled, a crouching character hides its weapons and, every RepairSpeed seconds, turns
 * toward its target, plays a short shoot animation and repairs the car that owns the target by
 * RepairAmount. SetTarget must run before the first repair tick, because the repair goes through
 * the CarCollisionBehavior found from the target. Disabling undoes the crouch, stops repairs and
 * shows the weapons again.
 */
using UnityEngine;

public class RepairBehavior : MonoBehaviour
{
	private Animator _animator;
	private GameObject _target;
	private WeaponBehavior[] _weapons;
	public float RepairSpeed = 1;
	public float RepairAmount = 1;
	[Tooltip ("Has to be lower than Attack Rate!")]
	public float ShootDuration = .2f;
	public object WeaponType { get; private set; }
	private CarCollisionBehavior _carCollisionBehavior;

	void Awake ()
	{
		_animator = GetComponentInChildren<Animator> ();
		_weapons = GetComponentsInChildren<WeaponBehavior> ();
	}

	void OnEnable ()
	{
		_animator.SetBool ("Crouch_b", true);
		_animator.SetInteger ("WeaponType_int", 1);

		foreach (var weapon in _weapons) {
			weapon.gameObject.SetActive (false);
		}

		InvokeRepeating ("Repair", RepairSpeed, RepairSpeed);
	}

	void OnDisable ()
	{
		_animator.SetBool ("Crouch_b", false);
		CancelInvoke ("Repair");

		foreach (var weapon in _weapons) {
			weapon.gameObject.SetActive (true);
		}
	}

	public void SetTarget (GameObject target)
	{
		_target = target;
		_carCollisionBehavior = target.GetComponentInParent<CarCollisionBehavior> ();
	}

	void Repair ()
	{
		if (_target != null) {
			Vector3 targetPosition = _target.transform.position;
			// Flattened to the character's own height so it only turns horizontally.
			targetPosition.y = this.transform.position.y;
			this.transform.LookAt (targetPosition);
		}
		_animator.SetBool ("Shoot_b", true);
		// Clears the shoot flag after ShootDuration, so each tick plays a short burst.
		Invoke ("StopShooting", ShootDuration);
		_carCollisionBehavior.Repair (RepairAmount);
	}

	void StopShooting ()
	{
		_animator.SetBool ("Shoot_b", false);
	}
}
