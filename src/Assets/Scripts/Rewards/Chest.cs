/*
 * A chest of a given size holding a list of upgrade items, which starts empty and accepts
 * duplicates.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Rewards
{
	public class Chest
	{
		public Chest(ChestSize size)
		{
			this.Size = size;
			this.Contents = new List<UpgradeItem>();
		}

		public ChestSize Size { get; private set; }
		public List<UpgradeItem> Contents { get; private set; }

		public void AddItem(UpgradeItem unlock)
		{
			Contents.Add(unlock);
		}
	}
}
