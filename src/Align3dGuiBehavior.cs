/*
 * Places this object in the world at the point under a screen position plus a fixed offset, and
 * moves it farther from the camera while the zoom value is below 0.33.
 */
using UnityEngine;
using UnityEngine.UI;

public class Align3dGuiBehavior : MonoBehaviour
{
    private Camera _cam;
    public Vector3 AdjustScreenPosition = new Vector3(0, 40, 5);

    void Awake() {
        _cam = Camera.main;
    }

    public void Update3dPosition(Vector3 posUi, float zoomStatus)
    {
        // Only x and y of the offset shift the screen point; z is then overwritten, because for
        // ScreenToWorldPoint it is the distance from the camera.
        posUi += AdjustScreenPosition;
        posUi.z = AdjustScreenPosition.z;

        if (zoomStatus < 0.33f)
        {
            // The depth eases from 15 times the offset z to the offset z as zoom rises: with z 5,
            // zoom 0 gives 75 and zoom 0.1 gives 54.
            posUi.z = Mathf.Lerp(AdjustScreenPosition.z * 15f, AdjustScreenPosition.z, zoomStatus * 3f);
        }


        Vector3 posAfterZoom = Camera.main.ScreenToWorldPoint(posUi);
        transform.position = posAfterZoom;
    }
}
