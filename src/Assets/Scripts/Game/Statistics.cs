using System;
using Newtonsoft.Json;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// The numbers of one run, or, in the save game, the totals of all runs. AddStatistics merges
    /// a run into the totals.
    /// </summary>
    [Serializable]
    public class Statistics
    {
        private const int DefaultRewardTarget = 100;

        public int CreditsCollected;
        public int CurrentCredits;
        public int CreditsFromAds;
        public int AdsWatched;
        public int TimesPlayed;
        public int ScreensShared;
        public float MetersDrivenTotal;
        public float MetersDrivenMax;
        public int ZombiesTotal;
        public int ZombiesMax;

        /// <summary>
        /// Time.time when the run started.
        /// </summary>
        public float RunStartTime;

        /// <summary>
        /// Credits collected towards the next reward crate.
        /// </summary>
        public int RewardProgress;
        public int RewardTarget = DefaultRewardTarget;

        private float? _fightDifficulty;

        /// <summary>
        /// 1 until set; a run that sets it carries it over into the totals.
        /// </summary>
        public float FightDifficulty
        {
            get { return _fightDifficulty ?? 1f; }
            set { _fightDifficulty = value; }
        }

        [JsonIgnore]
        public bool RewardTargetReached
        {
            get { return RewardProgress >= RewardTarget; }
        }

        public void ResetReward()
        {
            RewardProgress = 0;
        }

        /// <summary>
        /// Adds a run: sums add up, the run's credits (collected and from ads) go to
        /// CurrentCredits and the collected ones to RewardProgress, the maxima keep the best run.
        /// </summary>
        public void AddStatistics(Statistics run)
        {
            CreditsCollected += run.CreditsCollected;
            CreditsFromAds += run.CreditsFromAds;
            CurrentCredits += run.CreditsCollected + run.CreditsFromAds;
            RewardProgress += run.CreditsCollected;
            AdsWatched += run.AdsWatched;
            TimesPlayed += run.TimesPlayed;
            ScreensShared += run.ScreensShared;
            MetersDrivenTotal += run.MetersDrivenTotal;
            ZombiesTotal += run.ZombiesTotal;
            MetersDrivenMax = Math.Max(MetersDrivenMax, Math.Max(run.MetersDrivenMax, run.MetersDrivenTotal));
            ZombiesMax = Math.Max(ZombiesMax, Math.Max(run.ZombiesMax, run.ZombiesTotal));
            if (run._fightDifficulty.HasValue)
                FightDifficulty = run._fightDifficulty.Value;
        }
    }
}
