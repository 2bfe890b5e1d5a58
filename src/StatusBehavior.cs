/*
 * Holds a driver's current mode, Fight or Repair, and toggles between them. ShowIcon activates
 * only the icon that matches the mode.
 */
using Assets.Enum;
using UnityEngine;

public class StatusBehavior : MonoBehaviour
{
    public GameObject RepairIcon;
    public GameObject FightIcon;

    private DriverBehavior _behavior;
    private float _fadeOutIcon;

    public DriverBehavior SwapBehavior()
    {
        // Any mode other than Fight switches to Fight.
        var newBehavior = _behavior == DriverBehavior.Fight ? DriverBehavior.Repair : DriverBehavior.Fight;
        SetBehavior(newBehavior);

        return _behavior;
    }

    private void SetBehavior(DriverBehavior behavior)
    {
        _behavior = behavior;
    }

    private void ShowIcon()
    {
        FightIcon.SetActive(_behavior == DriverBehavior.Fight);
        RepairIcon.SetActive(_behavior == DriverBehavior.Repair);
    }

}
