using System;
using System.Linq;
using Assets.Enum;
using Newtonsoft.Json;

namespace Assets
{
    /// <summary>
    /// The saved state of one car, driver or weapon: Level 0 is locked; parts count towards the
    /// next level.
    /// </summary>
    [Serializable]
    public class UpgradeItem
    {
        public string Id;
        public UpgradeItemType ItemType;
        public int Level;
        public int Parts;
        public bool IsActive;

        [JsonIgnore]
        public bool Unlocked
        {
            get { return Level > 0; }
        }

        /// <summary>
        /// Below its top level: a driver has one level, a car one more than its prefab's
        /// CarUpgradeList configs, a weapon one more than the WeaponUpgradeList configs of the weapon
        /// named by its id on PrefabList's attack driver.
        /// </summary>
        [JsonIgnore]
        public bool CanReceiveMoreParts
        {
            get { return Level < TopLevel(); }
        }

        private int TopLevel()
        {
            switch (ItemType)
            {
                case UpgradeItemType.Car:
                    var car = GameManager.Instance.CarConfig.items.FirstOrDefault(o => o.Id + "" == Id);
                    var carUpgrades = car != null && car.Prefab != null ? car.Prefab.GetComponent<CarUpgradeList>() : null;
                    return 1 + (carUpgrades != null && carUpgrades.Configs != null ? carUpgrades.Configs.Length : 0);
                case UpgradeItemType.Weapon:
                    var prefabs = PrefabList.Instance;
                    var weaponUpgrades = prefabs != null && prefabs.CharAttackDriver != null
                        ? prefabs.CharAttackDriver.GetComponentsInChildren<WeaponUpgradeList>(true).FirstOrDefault(o => o.name == Id)
                        : null;
                    return 1 + (weaponUpgrades != null && weaponUpgrades.Configs != null ? weaponUpgrades.Configs.Length : 0);
                default:
                    return 1;
            }
        }
    }
}
