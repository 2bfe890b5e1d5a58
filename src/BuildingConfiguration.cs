using UnityEngine;

/// using in 1/10m blocks
public class BuildingConfiguration : MonoBehaviour
{
    /// <summary>
    /// Read by RoadSection.CreateLane, where BlockSize.Z sets how many 10-unit slots a building
    /// takes.
    /// </summary>
    public BlockSize BlockSize;
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
