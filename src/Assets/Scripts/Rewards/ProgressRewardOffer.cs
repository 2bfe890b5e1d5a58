/*
 * An offer that is valid only once the lifetime statistics report the reward target reached.
 * Activating it picks a crate config at weighted random, shows its title and item count, adds a
 * new crate to the save game, schedules that crate's notification and saves. Init must run before
 * IsValidOffer is read, because the property reads the stored totals. The 3D crate appears 1.5
 * seconds after activation, and the button leaves the game scene for the upgrades scene.
 */
using Assets._syriLor.Interfaces;
using Assets.Config;
using Assets.Scripts.Controllers;
using Assets.Scripts.Game;
using Assets.Scripts.Rewards;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;


namespace Assets.Scripts.Rewards
{
    public class ProgressRewardOffer : MonoBehaviour, IOfferBehaviour
    {
		public Transform PriceSpawnPoint;
		public TextMeshProUGUI RewardTitle;
		public TextMeshProUGUI CrateParts;
		private Statistics _currentStats;
		private Statistics _totalStats;
		private ChestConfig _chestConfig;
		public bool IsValidOffer => _totalStats.RewardTargetReached;
		public bool CanNavigateScene => true;
		public void Init(Statistics currentStats, Statistics totalStats)
		{
			_currentStats = currentStats;
			_totalStats = totalStats;
		}

		public void Activate()
		{
			GetComponent<IAnimatable>().StartAnimation();
			
			_chestConfig = GameManager.Instance.ChestConfig.GetConfigByWeightedRandom();
			CrateParts.text = _chestConfig.ContainingItemAmount + "<sprite=\"iconlist\" name=\"Gear\">";
			RewardTitle.text = I2.Loc.ScriptLocalization.Label.reward.ToUpper() + "\n" + _chestConfig.LocalizedTitle;
			
			
			var newCrate = new Crate(_chestConfig.Size);
			GameManager.Instance.SaveGame.Crates.Add(newCrate);
			
			Notifications.SetNotificationForCrate(newCrate, _chestConfig);
			SaveLoadManager.Save();
			
			gameObject.SetActive(true);
			// Invoked by name. Show3DReward relies on the _chestConfig set earlier in this method.
			Invoke("Show3DReward",1.5f);
		}

		void Show3DReward()
		{
			// CratesBySize is indexed by the enum's numeric value, so the array order must follow
			// ChestSize.
			var go = PrefabList.Instance.CratesBySize[(int) _chestConfig.Size];
			EffectController.Instance.ShinyItem(PriceSpawnPoint.position + new Vector3(0, 0, 5));
			Instantiate(go, PriceSpawnPoint.position, PriceSpawnPoint.rotation);
		}

		public void ButtonClick()
		{
			SceneManager.UnloadScene("game");
			LoadingController.Instance.Load("upgrades", true, false, true);
		}
	}
}
