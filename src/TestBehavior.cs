/*
 * Applies torque from horizontal and vertical input each physics step, around the object's up and
 * right axes, scaled by amount and delta time.
 */
using UnityEngine;

public class TestBehavior : MonoBehaviour
{
	private Rigidbody rigidbody;
	public float amount = 50;

	void Start ()
	{
		rigidbody = GetComponent<Rigidbody> ();
	}

	void FixedUpdate ()
	{
		var x = Input.GetAxis ("Horizontal") * amount * Time.deltaTime;
		var z = Input.GetAxis ("Vertical") * amount * Time.deltaTime;
		rigidbody.AddTorque (this.transform.up * x);
		rigidbody.AddTorque (this.transform.right * z);
	}
}
