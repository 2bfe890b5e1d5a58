/*
 * Shows the car's yaw in degrees and its x position in a UI Text each frame, to one decimal place.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCarAngle : MonoBehaviour
{
    private Text txt;
    public GameObject Car;

    void Start()
    {
        txt = GetComponent<Text>();
    }

    void Update()
    {
        txt.text = string.Format("r:{0:0.0}d x:{1:0.0}", Car.transform.rotation.eulerAngles.y, Car.transform.position.x);
    }
}
