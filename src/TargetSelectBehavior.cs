/*
 * Periodically finds the closest scene object with a given tag and reports changes of that choice
 * through OnNewTargetSelected, passing the new and the previous target. It also counts how many
 * tagged objects are nearer than TargetMinDistance, which the attack driver sets to its weapon
 * range.
 */
using Assets.Scripts.EventClasses;
using UnityEngine;

public class TargetSelectBehavior : MonoBehaviour {

    public const bool _log = false;

    [TooltipAttribute("Searching game objects with this tag for selecting the next target")]
    public string SelectTargetByTag = "Zombie";
    GameObject _currentTarget;
    bool _hasTarget;

    [TooltipAttribute("Looking for a new target every x seconds")]
    public float SearchTargetInterval = 0.5f;

    public GameObject2Event OnNewTargetSelected = new GameObject2Event();
    
    void Start() {
        // The interval is read once here; changing SearchTargetInterval later does not change the
        // polling rate.
        InvokeRepeating("FindNextTarget", 0, SearchTargetInterval);
    }

    void FindNextTarget() {
        GameObject go = GetClosestTarget();
        SetTarget(go);
    }



    public void SetTarget(GameObject target) {
        // Repeated selections of the same object, including null, raise no event.
        if (target == _currentTarget)
            return;
        GameObject oldTarget = _currentTarget;
        _currentTarget = target;
        OnNewTargetSelected.Invoke(_currentTarget, oldTarget);
    }

    public float TargetMinDistance { get; set; }
    public int TargetsInReach { get; private set; }


    public GameObject GetTarget() {
        // Computes a fresh choice and updates TargetsInReach, but leaves the current target alone
        // and raises no event.
        return GetClosestTarget();
    }

    /// <summary>
    /// Strictly closer wins, so on equal distances the first found stays. On no matches it returns
    /// null and TargetsInReach is 0.
    /// </summary>
    GameObject GetClosestTarget() {
        GameObject[] gos = GameObject.FindGameObjectsWithTag(SelectTargetByTag);
        TargetsInReach = 0;
        if (gos.Length == 0)
            return null;
        int inReachCount = 0;
        GameObject closest = null;
        float dist = Mathf.Infinity;
        foreach (var go in gos) {
            float d = Vector3.Distance(transform.position, go.transform.position);
            if (d < dist) {
                dist = d;
                closest = go;
            }
            // Counting is strict: with TargetMinDistance 6, objects at 3, 5 and 8 return the one
            // at 3 with TargetsInReach 2, and one at exactly 6 would not count.
            if (d < TargetMinDistance) {
                inReachCount++;
            }
        }

        TargetsInReach = inReachCount;
        return closest;
    }
}
