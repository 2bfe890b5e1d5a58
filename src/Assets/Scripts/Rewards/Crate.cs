/*
 * Records a crate's size, its creation time and the time it unlocks, which is either immediately
 * or after the unlock duration configured for that size.
 */
using System;
using Assets.Enum;

namespace Assets.Scripts.Rewards
{
	[Serializable]
	public class Crate
	{
		public Crate(ChestSize size, bool unlockNow = false)
		{
			this.Size = size;
			StartTime = DateTime.Now;
			if (unlockNow)
			{
				UnlockTime = StartTime;
			}
			else
			{
				var chestConfig = GameManager.Instance.ChestConfig.GetConfig(Size);
				// Uses local time; for example, an unlock duration of 3600 puts UnlockTime one
				// hour after creation.
				UnlockTime = DateTime.Now.AddSeconds(chestConfig.UnlockDuration);
			}
		}

		public ChestSize Size { get; private set; }
		public DateTime UnlockTime { get; private set; }
		public DateTime StartTime { get; private set; }
	}
}
