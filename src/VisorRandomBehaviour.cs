/*
 * While enabled, picks a random point from MovementArea around Follow plus FollowAdjust every
 * ChangeTargetInterval seconds, converts it to screen coordinates with the main camera, and glides
 * there at MovementSpeed units per second.
 */
using UnityEngine;
using Assets.GameBase;

public class VisorRandomBehaviour : MonoBehaviour {
    public Transform Follow;
    public Vector3 FollowAdjust;
    public Bounds MovementArea;
    public float ChangeTargetInterval = 1f;
    public float MovementSpeed = 1f;
    
    Vector3 _target;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable() {
        InvokeRepeating("ChangeTarget", 0, ChangeTargetInterval);
    }

    void OnDisable() {
        CancelInvoke("ChangeTarget");
    }

    void ChangeTarget() {
        if (Follow == null)
            return;
        Vector3 randPos = MovementArea.GetRandomPosition();
        Vector3 wp = Follow.position + FollowAdjust + randPos;
        
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(wp);
        // The stored target is in screen pixels, and Update moves the transform toward it
        // directly.
        _target = screenPoint;
    }
	
	// Update is called once per frame
	void Update () {
        transform.position = Vector3.MoveTowards(transform.position, _target, MovementSpeed * Time.deltaTime);
    }
}
