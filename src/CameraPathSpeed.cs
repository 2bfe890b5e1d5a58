using UnityEngine;

public class CameraPathSpeed : CameraPathPoint
{
    public float _speed = 1.0f; // The speed of the camera or character at this point

    public CameraPathSpeed()
    {
    }

    public float speed
    {
        get
        {
            return _speed;
        }
        set
        {
            // Ensure speed is not zero as this will cause NaN float errors
            _speed = Mathf.Max(value, 0.0000001f);
        }
    }
}
