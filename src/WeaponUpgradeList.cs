using Assets.Scripts.Upgrades.WeaponZ;
using UnityEngine;


public class WeaponUpgradeList : MonoBehaviour
{
    public WeaponUpgradeConfig[] Configs;

    public void ApplyTillLevel(int level) {
        // level 1 is the default state, no need to do anything
        if (level < 2)
            return;

        // Level n applies Configs[0] through Configs[n-2], e.g. level 3 applies 0 and 1.
        for (int i = 0; i <= level - 2; i++)
        {
            Configs[i].Apply(gameObject);
        }
    }

}
