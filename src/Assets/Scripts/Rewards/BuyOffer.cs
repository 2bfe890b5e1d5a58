/*
 * An offer that is always valid and never navigates scenes. Init stores the statistics, and
 * Activate starts the offer's animation and shows it.
 */
using Assets._syriLor.Interfaces;
using Assets.Scripts.Game;
using UnityEngine;
using Assets.Scripts.Rewards;

namespace Assets.Scripts.Rewards
{
    public class BuyOffer : MonoBehaviour, IOfferBehaviour
    {
		private Statistics _currentStats;
		private Statistics _totalStats;
		public bool IsValidOffer => true;
		public bool CanNavigateScene => false;
		public void Init(Statistics currentStats, Statistics totalStats)
		{
			_currentStats = currentStats;
			_totalStats = totalStats;
		}

		public void Activate()
		{
			// Needs an IAnimatable on the same object; otherwise GetComponent yields null and this
			// call throws.
			GetComponent<IAnimatable>().StartAnimation();
			gameObject.SetActive(true);
		}
    }
}
