using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Enum;
using Assets.Scripts.Rewards;
using Newtonsoft.Json;

namespace Assets.Config
{
    /// <summary>
    /// One chest size (Resources/Config/Chests.json): how many parts it holds, of which item
    /// types, how long it takes to unlock (seconds) and how often a weighted draw picks it.
    /// </summary>
    [Serializable]
    public class ChestConfig
    {
        public ChestSize Size;
        public string Title;
        /// <summary>
        /// The localization term of the title, e.g. "Label/small_bag".
        /// </summary>
        public string Term;
        public int ContainingItemAmount;
        public UpgradeItemType[] UpgradeItemTypes;
        public int UnlockDuration;
        public int Weight;

        [JsonIgnore]
        public string LocalizedTitle
        {
            get
            {
                var text = string.IsNullOrEmpty(Term) ? null : I2.Loc.ScriptLocalization.Get(Term);
                return string.IsNullOrEmpty(text) ? Title : text;
            }
        }
    }

    [Serializable]
    public class ChestConfigList
    {
        public List<ChestConfig> items = new List<ChestConfig>();

        public ChestConfig GetConfig(ChestSize size)
        {
            return items.First(o => o.Size == size);
        }

        /// <summary>
        /// Each chest's chance is its weight over the sum of all weights.
        /// </summary>
        public ChestConfig GetConfigByWeightedRandom()
        {
            int total = items.Sum(o => Math.Max(0, o.Weight));
            if (total <= 0)
                return items.First();

            int pick = UnityEngine.Random.Range(0, total);
            foreach (var config in items)
            {
                pick -= Math.Max(0, config.Weight);
                if (pick < 0)
                    return config;
            }
            return items.Last(o => o.Weight > 0);
        }
    }
}
