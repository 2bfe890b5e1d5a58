/*
 * Applies upgrades cumulatively: level n applies Configs[0] through Configs[n-2], so level 1
 * applies none.
 */
using Assets.Scripts.Upgrades.Cars;
using UnityEngine;

public class CarUpgradeList : MonoBehaviour
{

    public CarUpgradeConfig[] Configs;

	public void ApplyTillLevel(int level)
	{
	    if (level < 2)
	        return;
		for (int i = 0; i <= level - 2; i++)
		{
			Configs[i].Apply(gameObject);
		}
	}
}
