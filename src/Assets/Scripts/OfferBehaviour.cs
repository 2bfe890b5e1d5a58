/*
 * Decides whether an offer may be shown by checking one configured condition against this run's
 * statistics or the lifetime statistics.
 */
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts
{
	public class OfferBehaviour : MonoBehaviour
	{
		public enum OfferConditionEnum
		{
			RewardTargetReached,
			MaxCoinsCollected20,
			MinCoinsCollected20,
			None
		}

		public OfferConditionEnum OfferCondition;

		public bool IsValidOffer (Statistics currentStats, Statistics totalStats)
		{
			switch (OfferCondition) {
			case OfferConditionEnum.RewardTargetReached:
				return totalStats.RewardTargetReached;
			case OfferConditionEnum.MinCoinsCollected20:
				// Exactly 20 credits counts as at least 20, not as under 20.
				return currentStats.CreditsCollected >= 20;
			case OfferConditionEnum.MaxCoinsCollected20:
				return currentStats.CreditsCollected < 20;
			}
			// None, and any value not listed above, counts as valid.
			return true;
		}
	}
}
