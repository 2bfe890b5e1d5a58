/*
 * Each frame places the object on the line from Follow toward LookAt, FollowDistance away from
 * Follow, or on LookAt if that is nearer.
 */
using UnityEngine;

public class VisorAreaFollowTarget : MonoBehaviour {
    public Transform LookAt;
    public Transform Follow;
    public float FollowDistance;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = Vector3.MoveTowards(Follow.position, LookAt.position, FollowDistance);

    }
}
