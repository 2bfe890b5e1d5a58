using UnityEngine;
using UnityEngine.UI;

public class SpeedTextBehavior : MonoBehaviour
{
    private Text _t;
    public Rigidbody Car;

    // Use this for initialization
    void Start()
    {
        _t = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Forward speed from m/s to km/h, e.g. 10 m/s * 3600 / 1000 = 36; reversing shows 0.
        int displayVelocity = Mathf.FloorToInt(Car.velocity.z * 60 * 60 / 1000f);
        if (displayVelocity < 0)
        {
            displayVelocity = 0;
        }
        _t.text = displayVelocity + " km/h";
    }
}
