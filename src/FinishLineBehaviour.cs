/*
 * Moves a distance marker toward the farthest of several tracked transforms and shows the marker's
 * z position as text. StartMeasuring puts the marker 40 units behind the first target and samples
 * every half second. Update glides the marker toward the latest sample at Speed units per second
 * until StopMeasuring is called.
 */
using System.Linq;
using Lean;
using TMPro;
using UnityEngine;

public class FinishLineBehaviour : MonoBehaviour
{
    private bool _measuring;
    public Transform[] TargetPositions;
    public float Speed = 10;
    private TextMeshPro _textMesh;
    private Vector3 _target;

    void Awake()
    {
        _textMesh = GetComponentInChildren<TextMeshPro>();
    }

    public void StartMeasuring()
    {
        _measuring = true;
        Vector3 position = this.transform.position;
        position.z = TargetPositions[0].position.z - 40;
        this.transform.position = position;
        InvokeRepeating("Measure", 0, 0.5f);
    }
    
    public void StopMeasuring()
    {
        _measuring = false;
        CancelInvoke("Measure");
    }

    void Update()
    {
        if (_measuring)
        {
            transform.position = Vector3.MoveTowards(transform.position, _target, Time.deltaTime*Speed);
            string distance = $"{transform.position.z:0.0}m";
            _textMesh.text = distance;
        }
        
    }

    public float GetRecord()
    {
        // Returns the last sampled farthest z, which can be ahead of the marker while it is still
        // moving.
        return _target.z;
    }

    private void Measure()
    {
        var pos = TargetPositions.OrderBy(o => o.position.z).Last();
        var finishPos = transform.position;
        finishPos.z = pos.position.z;
        _target = finishPos;
    }
}
