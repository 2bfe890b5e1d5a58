/*
 * Checks the game-over screen. A run's statistics are put into GameOverController's static
 * LastStats by reflection, then the gameover scene is started or reloaded, and the saved totals
 * and shown texts are read back. Saved loads from storage on every read, so the asserts see what
 * was persisted rather than what is held in memory. The offer facts either reseed the random draw
 * until the video offer shows, or drive OfferBehaviour and VideoOffer directly with hand-made
 * statistics.
 */
using Assets;
using Assets.Enum;
using Assets.Scripts;
using Assets.Scripts.Game;
using Assets.Scripts.Rewards;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Cond = Assets.Scripts.OfferBehaviour.OfferConditionEnum;

namespace Game.Tests
{
    public class GameOverTests : PlayerTest
    {
        /// <summary>What the game scene hands over when a run ends.</summary>
        static void SetRun(int coins, float meters = 0, int zombies = 0)
        {
            // The target is null because LastStats is static. It has to be set before each start
            // or reload of the gameover scene that should show this run.
            typeof(GameOverController).GetProperty("LastStats").SetValue(null, new Statistics { CreditsCollected = coins, MetersDrivenTotal = meters, ZombiesTotal = zombies });
        }

        /// <summary>
        /// A fresh load on every read, so each call reflects the latest save.
        /// </summary>
        static Statistics Saved { get { return SaveLoadManager.Load().Statistics; } }

        [Fact]
        public void RunIsMergedIntoSavedTotalsAndShown()
        {
            var totals = GameManager.Instance.SaveGame.Statistics;
            totals.CurrentCredits = 100;
            totals.MetersDrivenTotal = totals.MetersDrivenMax = 3000;
            SaveLoadManager.Save();
            SetRun(30, 2500, 7);
            // Merging: credits 100 + 30 = 130, meters 3000 + 2500 = 5500, and the reward progress
            // starts at 30 from this run's coins.
            Start("gameover", "wait 4");
            var saved = Saved;
            Assert.Equal(1, saved.TimesPlayed);
            Assert.Equal(130, saved.CurrentCredits);
            Assert.Equal(30, saved.RewardProgress);
            Assert.Equal(5500, saved.MetersDrivenTotal);
            Assert.Equal(7, saved.ZombiesTotal);
            Assert.Equal("2.5 km", Host.Text("Distance"));
            Assert.Equal("+30", Host.Text("CoinsCollected"));
            Assert.StartsWith("130 ", Host.Text("CoinsTotal"));
            // 2500 does not beat the stored best of 3000, so the old best is shown and the colour
            // effect stays off.
            Assert.Equal("Best: 3.0 km", Host.Text("Highscore"));
            Assert.False(Host.Find("Highscore")[0].GetComponent<ColorChangeEffect>().enabled);

            SetRun(0, 4000);
            // Reloading the scene with 4000 m makes a new best, which turns the effect on.
            Run("scene gameover", "wait 1");
            Assert.Equal("Best: 4.0 km", Host.Text("Highscore"));
            Assert.True(Host.Find("Highscore")[0].GetComponent<ColorChangeEffect>().enabled);
        }

        [Fact]
        public void VideoOfferCountsUpAndSavesTheBonus()
        {
            // The offer is drawn at random among the valid ones: seeds until the video is the one shown.
            for (int seed = 0; seed < 20 && Host.Find("WatchVideo").Count == 0; seed++)
            {
                // Seeds UnityEngine.Random, because System is not imported. The loop stops at the
                // first seed whose draw shows the WatchVideo button, trying up to 20 seeds.
                Random.InitState(seed);
                SetRun(7);
                Start("gameover", "wait 2.5");
            }
            var before = Saved;
            Assert.Contains("The ad was successfully shown.", Run("click WatchVideo", "wait 3.5"));
            // Seven coins earn a threefold bonus, so 21 credits are added and the shown total
            // becomes 7 + 21 = 28.
            Assert.Equal(before.CurrentCredits + 21, Saved.CurrentCredits);
            Assert.Equal(before.AdsWatched + 1, Saved.AdsWatched);
            Assert.Equal("+28", Host.Text("CoinsCollected"));
            Assert.Empty(Host.Find("WatchVideo"));
        }

        [Fact]
        public void RewardCrateIsSavedWhenTheTargetIsReached()
        {
            // A hundred coins reach the reward target: one crate is saved, the progress goes back
            // to 0 and one notification is scheduled.
            SetRun(100);
            Start("gameover", "wait 2.5");
            var saved = SaveLoadManager.Load();
            Assert.Single(saved.Crates);
            Assert.Equal(0, saved.Statistics.RewardProgress);
            Assert.Single(NPBinding.NotificationService.ScheduledNotifications);
            var config = GameManager.Instance.ChestConfig.GetConfig(saved.Crates[0].Size);
            // The crate text starts with the item amount that the chest config gives for the saved
            // crate's size.
            Assert.StartsWith(config.ContainingItemAmount + "<sprite", Host.Text("CrateParts"));
            Run("click OpenCrate", "wait 1");
            Assert.Equal("upgrades", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void OnlyTheFirstShareCountsAndScoresAreReported()
        {
            Start("gameover");
            // The local user is authenticated with no callback, so the leaderboard and achievement
            // reports below go out.
            NPBinding.GameServices.LocalUser.Authenticate(null);
            SetRun(0, 2500);
            // Share is clicked twice, but the saved count rises only once.
            var output = Run("scene gameover", "click Share", "click Share", "click Leaderboard", "click Achievement");
            Assert.Contains("[Share] text: I drove 2500 m", output);
            Assert.Contains("image: " + GameConstants.GetScreenshotPath(), output);
            Assert.Equal(1, Saved.ScreensShared);
            Assert.Contains("[Leaderboards] leaderboardBestDistance=2500, leaderboardTotalDistance=2,", output);
            // The percentages agree with 2500 m measured against 1, 5 and 100 km, with the first
            // capped at 100%.
            Assert.Contains("[Achievements] achievementDrive1Km=100%, achievementDrive5Km=50%, achievementDrive100KmTotal=2.5%, achievementShareScreen=100%", output);
        }

        [Fact]
        public void ResetStartsTheNextRunAtOnce()
        {
            Start("gameover", "click Reset", "wait 4");
            Assert.Equal("game", SceneManager.GetActiveScene().name);
            // The instant-start flag is already false, and the state machine has left Start by the
            // time of these checks.
            Assert.False(InstantStartController.InstantStart);
            Assert.NotEqual(GameState.Start, GameController.Instance.Fsm.State);
        }

        [Fact]
        public void OfferConditionsSplitAtTwentyCoins()
        {
            var offer = new GameObject("Offer").AddComponent<OfferBehaviour>();
            Statistics run19 = new Statistics { CreditsCollected = 19 }, run20 = new Statistics { CreditsCollected = 20 };
            Statistics reached = new Statistics { RewardProgress = 100 }, open = new Statistics { RewardProgress = 99 };
            // The reward condition depends only on progress: 100 counts as reached and 99 does
            // not.
            offer.OfferCondition = Cond.RewardTargetReached;
            Assert.True(offer.IsValidOffer(run19, reached));
            Assert.False(offer.IsValidOffer(run19, open));
            // Twenty coins is the split point: 19 meets the maximum condition and 20 meets the
            // minimum one.
            offer.OfferCondition = Cond.MaxCoinsCollected20;
            Assert.True(offer.IsValidOffer(run19, open));
            Assert.False(offer.IsValidOffer(run20, open));
            offer.OfferCondition = Cond.MinCoinsCollected20;
            Assert.False(offer.IsValidOffer(run19, open));
            Assert.True(offer.IsValidOffer(run20, open));
            offer.OfferCondition = Cond.None;
            Assert.True(offer.IsValidOffer(run19, open));
        }

        [Fact]
        public void VideoBonusIsLargerForFewerCoins()
        {
            Start("gameover");
            // Each tuple holds coins, bonus label and credits granted. The bonus runs: 4 coins
            // gives a flat +15, 7 gives x3 = 21, 12 gives x2 = 24, and 15 gives a flat +25.
            foreach (var c in new[] { (4, "+15", 15), (7, "x3", 21), (12, "x2", 24), (15, "+25", 25) })
            {
                // Reloading the scene before every case gives each case fresh offer objects.
                Run("scene gameover");
                // Offers[1] is the video offer on this screen.
                var video = Find<GameOverController>().Offers[1].GetComponent<VideoOffer>();
                var totals = GameManager.Instance.SaveGame.Statistics;
                // Totals is the live save object, so RewardPlayer's change shows up in it
                // directly.
                video.Init(new Statistics { CreditsCollected = c.Item1 }, totals);
                video.Activate();
                Assert.StartsWith("Watch a video: " + c.Item2 + " ", Host.Text("CreditText"));
                int before = totals.CreditsFromAds;
                video.RewardPlayer();
                Assert.Equal(before + c.Item3, totals.CreditsFromAds);
            }
        }
    }
}
