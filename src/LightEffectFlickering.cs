/*
 * Gives the attached light a random intensity within IntensityRange, then reschedules itself after
 * a random delay within ChangeIntervalRange, so the intensity keeps changing at irregular
 * intervals.
 */
using UnityEngine;

public class LightEffectFlickering : MonoBehaviour
{
    public Vector2 ChangeIntervalRange = new Vector2(0.05f, 1f);
    public Vector2 IntensityRange = new Vector2(5f, 8f);
    private Light _light;

    // Use this for initialization
    private void Start()
    {
        _light = GetComponent<Light>();
        ChangeLight();
    }

    private void ChangeLight()
    {
        _light.intensity = Random.Range(IntensityRange.x, IntensityRange.y);
        Invoke("ChangeLight", Random.Range(ChangeIntervalRange.x, ChangeIntervalRange.y));
    }
}
