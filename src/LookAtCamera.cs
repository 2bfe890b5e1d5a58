using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    private Transform _target = null;

	// Use this for initialization
	void Start () {
        _target = Camera.main.transform;	
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 targetPos = _target.transform.position;
        // Keeping the marker's own height means it turns only about the vertical axis and never
        // tilts.
        targetPos.y = transform.position.y;
        transform.LookAt(targetPos);
	}
}
