/*
 * Builds a RoadSection per CreateTestSection call with buildings, two road lanes and, after the
 * first section, zombies and one prop. It then moves StartPos 100 units ahead and disposes the
 * oldest section once more than MaxSections exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class RoadSectionGenerator : MonoBehaviour
{
    public int MaxSections = 3;
    public PrefabList Prefabs;
    public Vector3 StartPos;
    List<RoadSection> _sections = new List<RoadSection>();
    private int _totalSectionsCreated = 0;

    public void CreateTestSection()
    {
        var sw = new Stopwatch();
        sw.Start();
        var section = new RoadSection(10, StartPos);
        
        section.CreateLane(1, Prefabs.Buildings, false);
        section.CreateLane(2, Prefabs.Roads, false);
        section.CreateLane(4, Prefabs.Roads, true);
        section.SetPropsArea(2,2);
        int depth = Mathf.FloorToInt(_totalSectionsCreated/10);
        // depth rises by one every 10 sections; for the first ten sections the upper bound is
        // excluded, giving 0 to 4 zombies.
        int zombieAmount = UnityEngine.Random.Range(depth*3, depth+5);
        if (_totalSectionsCreated > 0)
        {
            section.AddPropsToLane(3, Prefabs.Zombies, zombieAmount);    
            section.AddPropsToLane(3, Prefabs.Props, 1);    
        }
        
        StartPos += new Vector3(0, 0, 100);
        _sections.Add(section);
        if (_sections.Count > MaxSections)
        {
            _sections[0].Dispose();
            _sections.RemoveAt(0);
        }

        _totalSectionsCreated++;
    }

}
