using System;
using System.Linq;
using Assets;
using Assets.Config;
using Assets.Enum;
using Assets.Scripts.Game;
using Assets.Scripts.Rewards;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreRulesTests : PlayerTest
    {
        [Fact]
        public void SaveGameSurvivesSaveAndLoad()
        {
            var save = GameManager.Instance.SaveGame;
            save.Statistics.CurrentCredits = 1234;
            save.Statistics.FightDifficulty = 1.3f;
            var driver = save.GetItems(UpgradeItemType.Driver)[2];
            driver.Level = 1;
            driver.Parts = 4;
            var crate = new Crate(ChestSize.Medium);
            save.Crates.Add(crate);
            // Save runs before EngineHost.Reset so the reload has these values to read. The driver
            // is looked up again by Id afterwards because the loaded list holds new objects.
            SaveLoadManager.Save();

            EngineHost.Reset();
            var loaded = GameManager.Instance.SaveGame;
            // NotSame proves the values came through a load, not from the object still held.
            Assert.NotSame(save, loaded);
            Assert.Equal((1234, 1.3f), (loaded.Statistics.CurrentCredits, loaded.Statistics.FightDifficulty));
            var item = loaded.GetItem(UpgradeItemType.Driver, driver.Id);
            Assert.Equal((1, 4), (item.Level, item.Parts));
            var c = Assert.Single(loaded.Crates);
            Assert.Equal((ChestSize.Medium, crate.StartTime, crate.UnlockTime), (c.Size, c.StartTime, c.UnlockTime));
            // A Medium crate is expected to unlock one hour after it starts, or at most one second
            // later.
            Assert.InRange((c.UnlockTime - c.StartTime).TotalSeconds, 3600, 3601);
        }

        [Fact]
        public void AddStatisticsMergesRunAsGameOverReadsIt()
        {
            var totals = new Statistics { CreditsCollected = 200, CurrentCredits = 150, TimesPlayed = 3, MetersDrivenTotal = 5000, MetersDrivenMax = 2000, ZombiesTotal = 40, ZombiesMax = 12, RewardProgress = 85, FightDifficulty = 1.2f };
            var run = new Statistics { CreditsCollected = 15, TimesPlayed = 1, MetersDrivenTotal = 2500, MetersDrivenMax = 2500, ZombiesTotal = 5, ZombiesMax = 5, FightDifficulty = 0.8f };
            // Worked sums: credits collected 200+15=215, credits to spend 150+15=165, plays 3+1=4,
            // kills 40+5=45 and distance 5000+2500=7500. Reward progress moves from 85 to 100.
            totals.AddStatistics(run);
            Assert.Equal((215, 165, 4, 45, 100), (totals.CreditsCollected, totals.CurrentCredits, totals.TimesPlayed, totals.ZombiesTotal, totals.RewardProgress));
            // The run set the best distance (GameOverController's ratio is 1), not the most kills.
            Assert.Equal((7500f, 2500f, 12, 0.8f), (totals.MetersDrivenTotal, totals.MetersDrivenMax, totals.ZombiesMax, totals.FightDifficulty));
            // Progress at 100 counts as the reward target reached; ResetReward sets progress back
            // to 0 and clears that flag.
            Assert.True(totals.RewardTargetReached);
            totals.ResetReward();
            Assert.Equal((0, false), (totals.RewardProgress, totals.RewardTargetReached));

            // An ad reward: credits to spend, no reward progress, difficulty kept.
            totals.AddStatistics(new Statistics { CreditsFromAds = 50, AdsWatched = 1 });
            // The ad's 50 credits go to spending money (165+50=215) but not to credits collected.
            // The run's difficulty of 0.8 stays, although the new Statistics leaves its own
            // difficulty unset.
            Assert.Equal((215, 215, 50, 1, 0, 0.8f), (totals.CreditsCollected, totals.CurrentCredits, totals.CreditsFromAds, totals.AdsWatched, totals.RewardProgress, totals.FightDifficulty));
            // A merge with no distance keeps the best distance of 2500.
            Assert.Equal(2500f, totals.MetersDrivenMax);
        }

        [Fact]
        public void WeightedChestPickFollowsWeights()
        {
            var chests = GameManager.Instance.ChestConfig;
            // Seed 42 makes the 20000 draws the same on every run, so once the check passes it
            // cannot fail by chance.
            UnityEngine.Random.InitState(42);
            const int draws = 20000;
            var counts = Enumerable.Range(0, draws).Select(_ => chests.GetConfigByWeightedRandom()).GroupBy(o => o).ToDictionary(g => g.Key, g => g.Count());
            int total = chests.items.Sum(o => o.Weight);
            // Each size's share of the draws must lie within 0.02 of its weight over the summed
            // weights. For example, a weight of 30 out of 100 must come up in 0.28 to 0.32 of the
            // draws, that is 5600 to 6400 times.
            foreach (var config in chests.items)
                Assert.InRange(counts[config] / (double)draws, config.Weight / (double)total - 0.02, config.Weight / (double)total + 0.02);

            // A weight of 0 must leave Small out of every pick; this changes the chest config
            // shared through GameManager.
            chests.GetConfig(ChestSize.Small).Weight = 0;
            Assert.DoesNotContain(Enumerable.Range(0, 2000).Select(_ => chests.GetConfigByWeightedRandom().Size), s => s == ChestSize.Small);
        }

        [Fact]
        public void ChestHoldsOnlyItemsOfItsTypesThatTakeMoreParts()
        {
            var save = GameManager.Instance.SaveGame;
            var car = save.GetItems(UpgradeItemType.Car)[0];
            // The car's prefab has two upgrade configs: its top level is 3.
            var prefab = EngineHost.CreatePrefab(car.Id);
            prefab.AddComponent<CarUpgradeList>().Configs = new Assets.Scripts.Upgrades.Cars.CarUpgradeConfig[2];
            EngineHost.RegisterResource(CarConfig.PrefabPath, prefab);
            // Every non-weapon item is set to level 1, and then the car is set to 2, one below its
            // top.
            foreach (var item in save.Items.Where(o => o.ItemType != UpgradeItemType.Weapon))
                item.Level = 1;
            car.Level = 2;

            UnityEngine.Random.InitState(3);
            var chest = ChestFactory.GetFilledChest(ChestSize.Medium, UpgradeItemList.Instance);
            // With seed 3, a Medium chest must hold as many items as its config names, and every
            // one of them must be the car itself, so a single item may fill several slots.
            Assert.Equal(GameManager.Instance.ChestConfig.GetConfig(ChestSize.Medium).ContainingItemAmount, chest.Contents.Count);
            Assert.All(chest.Contents, o => Assert.Same(car, o));

            // Locked weapons are left but no chest holds weapons.
            car.Level = 3;
            // At level 3 the car is at its top, so even a Small chest must throw
            // NoUnlocksRemainingException rather than come back with fewer items.
            Assert.Throws<NoUnlocksRemainingException>(() => ChestFactory.GetFilledChest(ChestSize.Small, UpgradeItemList.Instance));
        }

        [Fact]
        public void EventsDropListenerOfDestroyedComponent()
        {
            var gone = new GameObject("gone").transform;
            var kept = new GameObject("kept").transform;
            int goneCalls = 0;
            object received = null;
            // Both listeners wait for the same event; only the one on kept should stay.
            Events.AddListener(gone, EventEnum.GameOverSceneEnter, o => goneCalls++);
            Events.AddListener(kept, EventEnum.GameOverSceneEnter, o => received = o);
            UnityEngine.Object.Destroy(gone.gameObject);
            // Unity's Destroy takes effect at the end of the frame, so a frame is run here to
            // remove the gone object before the post.
            EngineHost.Frame();

            Events.Post(this, EventEnum.GameOverSceneEnter, "options");
            // The destroyed object's listener must not run at all, and the kept one must receive
            // the posted argument "options".
            Assert.Equal((0, "options"), (goneCalls, received));
        }
    }
}
