/*
 * An always-valid offer that promises extra credits for watching a rewarded video ad. Init
 * captures the credit text as a format template, so it must run before Activate. Activate picks
 * the bonus from this run's collected credits and fills that template. A finished ad starts a
 * coroutine that counts the displays, records the credits and the ad view in the game statistics,
 * and hides the offer after four seconds. A skipped or failed ad only shows a toast.
 */
using Assets._syriLor.Interfaces;
using System.Collections;
using Assets.Scripts.Game;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using Assets.Scripts.Rewards;


namespace Assets.Scripts.Rewards
{
    public class VideoOffer : MonoBehaviour, IOfferBehaviour
    {
		public TextMeshProUGUI CreditText;
		private int _creditReward;
		private string _creditTpl;
		private Statistics _currentStats;
		private Statistics _totalStats;
		public bool CanNavigateScene => false;
		public bool IsValidOffer => true;

		public CountNumberEffect EarnedCoinsDisplay;
		public CountNumberEffect RewardedCoinsDisplay;
		public AudioSource CoinSound;
		public ParticleSystem GoldTransfer;
		public GameObject Button;

		public void Init(Statistics currentStats, Statistics totalStats)
		{
			_currentStats = currentStats;
			_totalStats = totalStats;

			// The authored text is kept before SetReward overwrites it. SetReward formats it with
			// the sign as argument 0 and the count as argument 1.
			_creditTpl = CreditText.text;
		}

		public void Activate()
		{
			GetComponent<IAnimatable>().StartAnimation();
			gameObject.SetActive(true);
			var coins = _currentStats.CreditsCollected;

			// Tiers: under 5 credits gives a flat 15, 5 to 9 triples, 10 to 14 doubles, and 15 or
			// more gives a flat 25. For example, 8 credits yields 24, and 12 yields 24.
			if (coins < 5)
			{
				SetReward("+", 15);
			}
			else if (coins < 10)
			{
				SetReward("x", 3);
			}
			else if (coins < 15)
			{
				SetReward("x", 2);
			}
			else
			{
				SetReward("+", 25);
			}
		}

		void SetReward(string multi, int count)
		{
			// For x, the reward is collected credits times count. A sign other than x or + leaves
			// the previous reward in place.
			if (multi == "x")
			{
				_creditReward = _currentStats.CreditsCollected * count;
			}

			if (multi == "+")
			{
				_creditReward = count;
			}

			CreditText.text = string.Format(_creditTpl, multi, count);
		}

		public void ShowRewardedAd()
		{
			// Without a ready ad, the player only gets a toast and no reward.
			if (Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
			}
			else
			{
				NPBinding.UI.ShowToast("Sorry, no ads available.", VoxelBusters.NativePlugins.eToastMessageLength.SHORT);
			}
		}

		private void HandleShowResult(ShowResult result)
		{
			switch (result)
			{
				case ShowResult.Finished:
					Debug.Log("The ad was successfully shown.");
					RewardPlayer();
					break;
				case ShowResult.Skipped:
					NPBinding.UI.ShowToast("The ad was skipped before reaching the end.", VoxelBusters.NativePlugins.eToastMessageLength.SHORT);
					break;
				case ShowResult.Failed:
					NPBinding.UI.ShowToast("The ad failed to be shown.", VoxelBusters.NativePlugins.eToastMessageLength.SHORT);
					break;
			}
		}

		public void RewardPlayer()
		{
			// Started by name, so renaming the coroutine method breaks this call.
			StartCoroutine("RewardPlayerC");
		}

		IEnumerator RewardPlayerC()
		{
			Button.SetActive(false);
			CoinSound.Play();

			EarnedCoinsDisplay.Duration = 3;
			// The earned display runs from the collected credits up to collected plus reward,
			// while the rewarded display counts from the reward down to zero. Both run over 3
			// seconds.
			EarnedCoinsDisplay.Count(_currentStats.CreditsCollected, _currentStats.CreditsCollected + _creditReward);
			
			RewardedCoinsDisplay.Duration = 3;
			RewardedCoinsDisplay.SetTemplate("<sprite=\"iconlist\" name=\"Credit\"> {0:0}");
			RewardedCoinsDisplay.Count(_creditReward, 0);

			// A fresh Statistics carries only the deltas for this ad, which the game manager adds
			// to its totals.
			var stats = new Statistics();
			stats.CreditsFromAds = _creditReward;
			stats.AdsWatched = 1;
			GameManager.Instance.AddStatsAndCheckAchievements(stats);
			GoldTransfer.Play();

			// Waits longer than the 3-second count before hiding the offer.
			yield return new WaitForSeconds(4);
			gameObject.SetActive(false);

		}
    }
}
