using UnityEngine;

/// <summary>
/// A shot drawn as a line from start to end, as wide as Width times the intensity, thinning out
/// over Lifetime seconds; then the object removes itself.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class ShotLineBehaviour : MonoBehaviour
{
    public float Width = 0.1f;
    public float Lifetime = 0.15f;

    private LineRenderer _line;
    private float _width;
    private float _elapsed;
    private bool _shooting;

    public void Shoot(Vector3 start, Vector3 end, float intensity)
    {
        _line = GetComponent<LineRenderer>();
        if (_line == null)
        {
            _line = gameObject.AddComponent<LineRenderer>();
        }
        _line.positionCount = 2;
        _line.SetPosition(0, start);
        _line.SetPosition(1, end);
        _width = Width * intensity;
        _line.widthMultiplier = _width;
        _line.enabled = true;
        _elapsed = 0;
        _shooting = true;
    }

    void Update()
    {
        if (!_shooting)
        {
            return;
        }
        _elapsed += Time.deltaTime;
        if (_elapsed >= Lifetime)
        {
            _shooting = false;
            _line.enabled = false;
            Destroy(gameObject);
            return;
        }
        _line.widthMultiplier = _width * (1f - _elapsed / Lifetime);
    }
}
