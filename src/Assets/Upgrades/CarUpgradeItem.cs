/*
 * Wraps one instantiated car as an upgradeable item backed by its save-game record. Init binds the
 * config, locked material and upgrade list, derives MaxLevel from the list's config count, then
 * calls UpdateData. UpdateData re-reads the save record and recomputes level, parts still needed,
 * details and the action button. Upgrading applies the car's upgrade configs up to the new level.
 * The action makes this car the active one, but only once it is unlocked.
 */
namespace Assets.Upgrades
{
    using Assets.Config;
    using Assets.Enum;
    using Assets.Scripts;
    using Assets.Scripts.Upgrades;
    using System.Linq;
    using Scripts.Upgrades.Cars;
    using System.Text;
    using UnityEngine;

    public class CarUpgradeItem : UpgradeItemBase
    {
        #region variables

        private CarConfig _config;
        private CarUpgradeConfig[] _upgrades;
        private CarUpgradeList _carUpgrades;
        #endregion

        #region public properties

        public override int PartsRequired
        {
            get { return _config.Parts; }
        }

        public override bool IntervalUpdateRequired
        {
            get { return false; }
        }

        public override string Id
        {
            // Appending "" turns the config Id into the string used as the save-game key and for
            // FindItemIndex matches.
            get { return _config.Id + ""; }
        }

        public override UpgradeItemType ItemType
        {
            get
            {
                return UpgradeItemType.Car;
            }
        }

        #endregion

        public override ActionResult Action(bool forFree)
        {
            // A locked car returns None and leaves the current selection untouched.
            if (_upgradeItem.Unlocked)
            {
                //disable all
                var items = GameManager.Instance.SaveGame.GetActiveItems(UpgradeItemType.Car);
                foreach (var i in items)
                {
                    i.IsActive = false;
                }

                //enable
                _upgradeItem.IsActive = true;

                return ActionResult.CarSelected;
            }

            return ActionResult.None;
        }

        protected override void OnUpgraded(int newLevel)
        {
            // Work is delegated to the car's upgrade list; CarUpgradeConfig.Apply ignores repeat
            // calls on the same instance, so a config applied earlier is not stacked again.
            _carUpgrades.ApplyTillLevel(newLevel);          
        }

        public void Init(CarConfig car,Material lockedMaterial,CarUpgradeList carUpgrades)
        {
            _config = car;
            _lockedMaterial = lockedMaterial;
            _carUpgrades = carUpgrades;

            // One base level plus one per upgrade config: a list with 3 configs gives MaxLevel 4.
            MaxLevel = 1 + _carUpgrades.Configs.Count();

            Title = _config.Title;

            _upgradeItem = GameManager.Instance.SaveGame.GetItem(UpgradeItemType.Car, _config.Id + "");
            _renderer = GetComponentInChildren<MeshRenderer>();

            // Kept so UpdateData can put the normal material back once the car is unlocked.
            _defaultMaterial = _renderer.material;
            
            UpdateData();
        }

        private string GetDetails()
        {
            var sb = new StringBuilder();
            UpgradeUtilities.AddKeyValue(ref sb, "seats", _config.Seats, 0, 10);
            // Armor reads the live Health of the car's collision component, so Health deltas
            // already applied show up here.
            UpgradeUtilities.AddKeyValue(ref sb, "armor", GetComponent<CarCollisionBehavior>().Health, 0, 10);
            return sb.ToString();
        }

        public override void UpdateData()
        {
            _upgradeItem = GameManager.Instance.SaveGame.GetItem(UpgradeItemType.Car, _config.Id + "");
            Level = _upgradeItem.Level;
            // The part cost grows with the next level: with Parts 10, Level 1 and 15 parts saved,
            // 10 * 2 - 15 = 5 parts remain.
            PartsTillNextLevel = (_config.Parts * (Level + 1)) - _upgradeItem.Parts;

            var maxLevel = 1 + _carUpgrades.Configs.Count();
            // Uses the same formula as MaxLevel in Init, recomputed from the config count.
            IsUpgradeable = Level < maxLevel;

            Details = GetDetails();

            base.UpdateData();

            // Set after base.UpdateData so this class has the final say; only an unlocked car gets
            // the drive button.
            HasActionButton = false;
            if (_upgradeItem.Unlocked)
            {
                HasActionButton = true;
                _renderer.material = _defaultMaterial;
                ActionButtonText = "<sprite=\"iconlist\" name=\"Boost\"> " + I2.Loc.ScriptLocalization.Button.drive;
            }
        }
    }
}
