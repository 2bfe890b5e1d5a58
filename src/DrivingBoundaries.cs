/*
 * Computes how far a sideways position lies inside the penalty zones at the road edges. Road width
 * comes from the road count, and positions are shifted by this object's x. Start applies Road and
 * re-applies on GameController.LanesChanged.
 */
using UnityEngine;
using UnityEngine.Events;

public class DrivingBoundaries : MonoBehaviour {

    private const float _baseRoadWidth = 30;
    private const float _addRoadWidth = 28;
    private float _leftAdjustment;
    private float _penaltyLanes = 5;
    private float _lanes = 40.5f;

    public float Road = 1;

	// Use this for initialization
	void Start () {
        SetByRoadSize(Road);
        GameController.Instance.LanesChanged.AddListener(LanesChanged);
	}

    private void LanesChanged(int arg0)
    {
        SetByRoadSize(arg0);
    }

    public void SetByRoadSize(float roadSize)
    {
        // roadSize 1 gives (30 + 28) * 0.5 = 29; roadSize 2 gives 43.
        _lanes = (_baseRoadWidth + (roadSize * _addRoadWidth)) * 0.5f;
        _leftAdjustment = transform.position.x;
    }

    /// <summary>
    /// With _lanes 29 and no adjustment: lane 2 gives 3, lane 26 gives 26 - 24 = 2, and lane 10
    /// gives 0.
    /// </summary>
    public float GetPenalty(float lane)
    {
        lane += _leftAdjustment;
        if (lane < _penaltyLanes)
        {
            return _penaltyLanes - lane;
        }
        var rightBorder = _lanes - _penaltyLanes;
        if (lane > rightBorder)
        {
            return lane - rightBorder;
        }
        return 0;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        for (var index = 0; index < _lanes; index++)
        {
            // Spheres run 0.5 apart in x and rise by half the penalty, showing the edge zones.
            var wayPoint = transform.position + new Vector3(index * 0.5f, 0.5f * GetPenalty(index));
            Gizmos.DrawSphere(wayPoint, 0.2f);
        }
    }
}
