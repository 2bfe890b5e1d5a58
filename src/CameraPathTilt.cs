using UnityEngine;

/// <summary>
/// Tilt is stored as given and is not clamped to any range.
/// </summary>
public class CameraPathTilt : CameraPathPoint
{
    public float tilt = 60.0f; // The tilt setting of the camera at this point in degrees

    public CameraPathTilt()
    {
    }
}
