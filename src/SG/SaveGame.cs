using System;
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.Config;
using Assets.Enum;
using Assets.Scripts.Game;
using Assets.Scripts.Rewards;
using Assets._syriLor;
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace SG
{
    /// <summary>
    /// Everything kept between sessions: the totals, the crates waiting to be opened, one upgrade
    /// item per car, driver and weapon config, and the tutorial dialogs already shown.
    /// SaveLoadManager writes it as JSON.
    /// </summary>
    [Serializable]
    public class SaveGame
    {
        /// <summary>
        /// Achievement id, the value a run reached (run, totals) and the value that completes it.
        /// </summary>
        private static readonly (string Id, Func<Statistics, Statistics, float> Value, float Target)[] _achievements =
        {
            ("achievementDrive1Km", (run, total) => run.MetersDrivenTotal, 1000),
            ("achievementDrive5Km", (run, total) => run.MetersDrivenTotal, 5000),
            ("achievementDrive100KmTotal", (run, total) => total.MetersDrivenTotal, 100000),
            ("achievementKill10Zombies", (run, total) => run.ZombiesTotal, 10),
            ("achievementKill50Zombies", (run, total) => run.ZombiesTotal, 50),
            ("achievementKill1000ZombiesTotal", (run, total) => total.ZombiesTotal, 1000),
            ("achievementCollect50Credits", (run, total) => run.CreditsCollected, 50),
            ("achievementShareScreen", (run, total) => total.ScreensShared, 1),
            ("achievementWatchAd", (run, total) => total.AdsWatched, 1),
        };

        public Statistics Statistics = new Statistics();
        public List<Crate> Crates = new List<Crate>();
        public List<UpgradeItem> Items = new List<UpgradeItem>();
        public List<DialogEnum> ShownDialogs = new List<DialogEnum>();

        /// <summary>
        /// A save game with one locked item per config, then the first car, driver and weapon
        /// unlocked (Level 1) and the first car active, so that a run can start.
        /// </summary>
        public static SaveGame CreateNew(CarConfigList cars, DriverConfigList drivers, WeaponConfigList weapons)
        {
            var saveGame = new SaveGame();
            saveGame.AddMissingItems(cars, drivers, weapons);
            foreach (UpgradeItemType type in new[] { UpgradeItemType.Car, UpgradeItemType.Driver, UpgradeItemType.Weapon })
            {
                var first = saveGame.GetItems(type).FirstOrDefault();
                if (first != null)
                    first.Level = 1;
            }
            var car = saveGame.GetItems(UpgradeItemType.Car).FirstOrDefault();
            if (car != null)
                car.IsActive = true;
            return saveGame;
        }

        /// <summary>
        /// Adds a locked item for each config the save game has none for.
        /// </summary>
        public void AddMissingItems(CarConfigList cars, DriverConfigList drivers, WeaponConfigList weapons)
        {
            foreach (var c in cars.items)
                AddMissingItem(UpgradeItemType.Car, c.Id + "");
            foreach (var d in drivers.items)
                AddMissingItem(UpgradeItemType.Driver, d.Id + "");
            foreach (var w in weapons.items)
                AddMissingItem(UpgradeItemType.Weapon, w.Id + "");
        }

        private void AddMissingItem(UpgradeItemType type, string id)
        {
            if (GetItem(type, id) == null)
                Items.Add(new UpgradeItem { Id = id, ItemType = type });
        }

        /// <summary>
        /// Null when there is no item of that type and id.
        /// </summary>
        public UpgradeItem GetItem(UpgradeItemType type, string id)
        {
            return Items.FirstOrDefault(o => o.ItemType == type && o.Id == id);
        }

        public List<UpgradeItem> GetItems(UpgradeItemType type)
        {
            return Items.Where(o => o.ItemType == type).ToList();
        }

        public List<UpgradeItem> GetActiveItems(UpgradeItemType type)
        {
            return Items.Where(o => o.ItemType == type && o.IsActive).ToList();
        }

        /// <summary>
        /// Reports to the game services how far this run (and the totals it is part of) got
        /// towards each achievement, in percent, for those it made progress on.
        /// </summary>
        public void ProcessAchievements(Statistics run)
        {
            foreach (var achievement in _achievements)
            {
                float value = achievement.Value(run, Statistics);
                if (value <= 0)
                    continue;

                double percent = Math.Min(100.0, 100.0 * value / achievement.Target);
                string id = achievement.Id;
                NPBinding.GameServices.ReportProgressWithGlobalID(id, percent, (bool _success, string _error) =>
                {
                    if (!_success)
                        Debug.LogWarning("achievement " + id + " not reported: " + _error);
                });
            }
        }
    }
}
