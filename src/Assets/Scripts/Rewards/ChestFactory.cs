/*
 * Builds a chest of a given size and fills it with randomly picked upgrade items. The item count
 * and the allowed item types come from the game's chest config for that size.
 */
using System;
using System.Linq;
using Assets.Enum;

using Assets.GameBase;
using Assets.Scripts.Rewards;

namespace Assets.Scripts.Rewards
{
	public class ChestFactory
	{
		public static Chest GetFilledChest(ChestSize size, UpgradeItemList upgradeItems)
		{
			var chest = new Chest(size);
			var chestConfig = GameManager.Instance.ChestConfig.GetConfig(size);
			FillChestWithItems(chest, upgradeItems, chestConfig.ContainingItemAmount, chestConfig.UpgradeItemTypes);
			return chest;
		}


		private static void FillChestWithItems(Chest chest, UpgradeItemList upgradeItems, int itemAmount, UpgradeItemType[] allowedTypes)
		{
			// The filter is re-run on every pick, and nothing here marks a picked item, so the
			// same item can land in the chest more than once.
			for (int i = 0; i < itemAmount; i++) {
				//only get available unlocks for this
				var filteredUnlocks = upgradeItems.Items.Where(o => o.CanReceiveMoreParts && allowedTypes.Contains(o.ItemType)).ToArray();
				// With no eligible item left the fill aborts with this exception, and the partly
				// filled chest is never returned.
				if (filteredUnlocks.Length == 0)
					throw new NoUnlocksRemainingException();
				UpgradeItem item = filteredUnlocks.PickRandom();
				if (item != null) {
					chest.AddItem(item);
				}
			}
		}
	}

	public class NoUnlocksRemainingException : Exception
	{
	}
}
