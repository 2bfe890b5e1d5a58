/*
 * Keeps a fixed ring of MaxSectionInstances road sections ahead of the car. Whenever the car
 * enters any section, the instance at _lowestSectionIndex is moved one step past the last placed
 * section and repopulated, and the index wraps around.
 */
using UnityEngine;

public class SectionRepeater : MonoBehaviour
{
    public GameObject RoadSectionPrefab;
    // position of first road section
    [Tooltip("First section initializes here")]
    public Vector3 StartPos;

    Vector3 _lastSectionPos;
    Vector3 _sectionStep;
    public int PrebuildSections = 2;
    
    /// amount of instances in rotation
    public int MaxSectionInstances = 4;
    GameObject[] _sections;
    /// currently lowest (most far away) section position
    /// gets reused when driver reaches a section
    int _lowestSectionIndex = 0;
    void Start()
    {
        _lastSectionPos = StartPos;
        _sections = new GameObject[MaxSectionInstances];
        var firstRoadSection = InstantiateSection(_lastSectionPos);
        _sections[0] = firstRoadSection;
        var bounds = firstRoadSection.GetComponent<MeshFilter>().mesh.bounds;
        // The step is the first mesh's full z length, so it must be computed before the loop
        // places the others; extents of 50 give a step of 100.
        _sectionStep = new Vector3(0, 0, bounds.extents.z*2);
        for (int i = 1; i < MaxSectionInstances; i++)
        {
            // InstantiateSection updates _lastSectionPos, so each new section lands one step past
            // the previous one: 0, 100, 200, 300 with that step.
            _sections[i] = InstantiateSection(_lastSectionPos + _sectionStep);
        }
    }

    GameObject InstantiateSection(Vector3 pos)
    {
        var road = GameObject.Instantiate(RoadSectionPrefab, pos, Quaternion.identity);
        road.GetComponent<RoadSectionBehavior>().OnCarEnteredSection += OnCarEnteredSection;
        _lastSectionPos = pos;
        return road;
    }

    void ReuseSection(Vector3 pos)
    {
        _sections[_lowestSectionIndex].transform.position = pos;
        var rs = _sections[_lowestSectionIndex].GetComponent<RoadSectionBehavior>();
        rs.Init(); // zombifies
        _lowestSectionIndex++;
        if (_lowestSectionIndex > MaxSectionInstances - 1)
        {
            _lowestSectionIndex = 0;
        }

        _lastSectionPos = pos;
    }

    void OnCarEnteredSection()
    {
        ReuseSection(_lastSectionPos + _sectionStep);
    }
}
