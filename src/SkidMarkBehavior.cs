/*
 * Leaves skid trails under a wheel. While the WheelCollider is grounded, each physics step makes
 * sure a pooled trail is attached as its child, so it follows the wheel. When the wheel leaves the
 * ground or the component is disabled, the trail is unparented and stays where it is in the world.
 */
using Lean;
using UnityEngine;

[RequireComponent(typeof(WheelCollider))]
public class SkidMarkBehavior : MonoBehaviour
{
    public GameObject TrailPrefab;
    private GameObject _currentTrail;

    private WheelCollider _wheel;

    void Awake()
    {
        _wheel = GetComponent<WheelCollider>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        CheckTrail();
    }

    private void OnDisable()
    {
        if (_currentTrail != null)
        {
            DisconnectTrail();
        }
    }

    void CheckTrail()
    {
        if (_wheel.isGrounded)
        {
            if (_currentTrail == null)
            {
                ConnectTrail();
            }
        }
        else
        {
            if (_currentTrail != null)
            {
                DisconnectTrail();
            }
        }
    }

    private void ConnectTrail()
    {
        var newTrail = LeanPool.Spawn(TrailPrefab, Vector3.zero, Quaternion.identity);
        newTrail.transform.SetParent(transform);

        // The trail is placed one wheel radius below the centre, at the contact point when the
        // wheel is upright.
        newTrail.transform.position = transform.position - new Vector3(0f, _wheel.radius);
        _currentTrail = newTrail;
    }

    private void DisconnectTrail()
    {
        // Unparenting keeps the world position, so the mark stays behind. A new trail is spawned
        // on the next grounded step.
        _currentTrail.transform.SetParent(null);
        _currentTrail = null;
    }


}
