using Assets.Scripts.RoadSection;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Puts the stop line in front of the next warehouse and switches that building's collider and
/// shadows on for the fight.
/// </summary>
public class WarehouseController : MonoBehaviour
{
    public CollideableProp StopLine;
    [Tooltip("Distance along z from the warehouse building to the stop line; negative is before it")]
    public float StopLineOffset = -10f;

    /// <summary>
    /// The block whose building is the warehouse the car stops at next.
    /// </summary>
    public BuildingAndGround CurrentBlock { get; private set; }

    /// <summary>
    /// The stop line keeps its x and y and moves along z to just before the block's building; it
    /// is shown again, since the car hides it on each hit. maxSize, the biggest warehouse the
    /// difficulty allows, does not change the building a block has.
    /// </summary>
    public void MoveStopLineToWarehouse(BuildingAndGround block, int maxSize)
    {
        CurrentBlock = block;

        var pos = StopLine.transform.position;
        pos.z = block.Building.transform.position.z + StopLineOffset;
        StopLine.transform.position = pos;
        StopLine.gameObject.SetActive(true);
    }

    public void ActivateColliderAndShadows(bool active)
    {
        var building = CurrentBlock.Building;
        building.GetComponent<Collider>().enabled = active;
        building.GetComponent<MeshRenderer>().shadowCastingMode = active ? ShadowCastingMode.On : ShadowCastingMode.Off;
    }
}
