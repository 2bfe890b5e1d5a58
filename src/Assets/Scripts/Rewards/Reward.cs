/*
 * Pairs a reward type with an amount of it.
 */
namespace Assets.Scripts.Rewards
{
	public class Reward
	{
		public RewardType RewardType;
		public int Amount;
	}
}
