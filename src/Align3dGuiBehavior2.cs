/*
 * Keeps this UI element's first child, a 3D object, at the world point under the element's screen
 * position plus an offset. Init finds the child and places it once. When ContinuousAdjustment is
 * set, Init also repeats the placement on a timer. Init runs from Start unless InitOnStart is
 * cleared, in which case the caller must invoke it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Align3dGuiBehavior2 : MonoBehaviour
{
    private RectTransform _rect;
    private Transform _child3dObject;
    public bool ContinuousAdjustment;
    public Vector3 AdjustScreenPosition = new Vector3(0, 40, 5);
    public bool InitOnStart = true;

    void Start()
    {
        if (InitOnStart)
        {
            Init();
        }
    }

    public void Init()
    {
        _rect = GetComponent<RectTransform>();
        // GetComponentsInChildren lists this object's own Transform first, so index 1 is the first
        // child or deeper descendant; the object needs at least one child.
        _child3dObject = GetComponentsInChildren<Transform>()[1];
        Update3dPosition();
        if (ContinuousAdjustment)
        {
            // The method is found by name, so renaming Update3dPosition would break this; it
            // reruns every 0.1 s, first after 0.1 s.
            InvokeRepeating("Update3dPosition", .1f, .1f);
        }
    }

    void Update()
    {
    }

    private void Update3dPosition()
    {
        Vector3 posUi = transform.position;
        posUi += AdjustScreenPosition;
        // The offset's z replaces the depth, giving a fixed distance from the camera for
        // ScreenToWorldPoint.
        posUi.z = AdjustScreenPosition.z;
        Vector3 posAfterZoom = Camera.main.ScreenToWorldPoint(posUi);
        _child3dObject.transform.position = posAfterZoom;
    }
}
