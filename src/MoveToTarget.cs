/*
 * Moves toward the assigned Target at Speed units per second, facing it when assigned, and raises
 * OnTargetReached once on arrival.
 */
using Assets.Scripts.EventClasses;
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
    public float Speed = 1f;

    private Transform _target;
    private bool _hasTarget;

    public DefaultEvent OnTargetReached = new DefaultEvent();

    public Transform Target
    {
        get { return _target; }
        set
        {
            transform.LookAt(value);
            _hasTarget = true;
            _target = value;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (!_hasTarget)
            return;

        transform.position = Vector3.MoveTowards(transform.position, _target.position, Speed * Time.deltaTime);

        // MoveTowards lands exactly on the target on the final step, so this test is met. Clearing
        // _hasTarget then stops movement until a new Target is set.
        if (transform.position == _target.position)
        {
            _hasTarget = false;
            OnTargetReached.Invoke();
        }
    }
}
