/*
 * Orbits the camera around a target each LateUpdate, turning RotateAmount degrees per second about
 * the world up axis. It zeroes roll and keeps facing the target. Expects SetTarget to have been
 * called; HasTarget reports whether it has.
 */
using UnityEngine;

public class FightCameraBehavior : MonoBehaviour {

	private Transform _target = null;
	public float RotateAmount = 15f;

	void LateUpdate() {
		OrbitCamera ();
	}

	public bool HasTarget {
		get { return _target != null; }
	}

	public void SetTarget(GameObject obj){
		_target = obj.transform;
	}


	public void OrbitCamera(){
		float y_rotate = Time.deltaTime * RotateAmount;
		float x_rotate = Time.deltaTime * RotateAmount;

		OrbitCamera (_target.position, y_rotate, x_rotate);
	}

	public void OrbitCamera(Vector3 target, float y_rotate, float x_rotate){
		// reset z value to 0
		var eulerAngles = transform.eulerAngles;
		eulerAngles.z = 0;
		transform.eulerAngles = eulerAngles;

		transform.RotateAround (target, Vector3.up, y_rotate);
		transform.LookAt (target);
	}
}
