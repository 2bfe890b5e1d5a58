/*
 * Each frame eases the camera toward an offset from Target and turns it toward another offset
 * point, doing nothing without a Target.
 */
using UnityEngine;

public class CameraFollowAndLookAt : MonoBehaviour {

	public float MoveSpeed = 1f;
	public float LookSpeed = 1f;
	public Vector3 MoveDistance;
	public Vector3 LookDistance;
	public Transform Target;

	// Update is called once per frame
	void Update () {
		if( Target == null ){
			return;
		}

		//set position
		transform.position = Vector3.Lerp( transform.position, Target.position + MoveDistance, MoveSpeed * Time.deltaTime );

		//set look at direction
		Vector3 lookAtPosition = Target.position + LookDistance;
		Quaternion rotation = Quaternion.LookRotation( lookAtPosition - transform.position );
		// Slerp turns a fraction of the remaining angle each frame, for example 1 × 0.02 = 2% at
		// 50 fps with LookSpeed 1.
		transform.rotation = Quaternion.Slerp( transform.rotation, rotation, Time.deltaTime * LookSpeed );
	}
}
