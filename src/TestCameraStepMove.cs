/*
 * Moves this object sideways by StepDistance on each call; "right" moves toward negative x.
 */
using UnityEngine;

public class TestCameraStepMove : MonoBehaviour
{
    public float StepDistance = 10f;

    public void Move(bool right)
    {
        transform.position += new Vector3(right ? StepDistance * -1 : StepDistance, 0);
    }
}
