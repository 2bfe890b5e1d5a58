/*
 * Turns one instantiated driver character into an upgradeable item with a single level. Init
 * applies the skin, disables movement components so the figure stays put in the menu, reads the
 * save record and calls UpdateData. UpdateData derives level, remaining parts and details from
 * that record, showing the localized driver text only once no upgrade remains.
 */
namespace Assets.Upgrades
{
    using Assets.Config;
    using Assets.Enum;
    using Assets.Scripts;
    using Assets.Scripts.Upgrades;

    public class DriverUpgradeItem : UpgradeItemBase
    {
        #region variables

        private DriverConfig _config;
        #endregion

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
            get { return _config.Id + ""; }
        }

        public override UpgradeItemType ItemType
        {
            get
            {
                return UpgradeItemType.Driver;
            }
        }

        protected override void OnUpgraded(int newLevel)
        {
            // An upgrade changes no stats here; it only sets this animator parameter on the child
            // animator.
            GetComponentInChildren<UnityEngine.Animator>().SetInteger("Animation_int", 6);
        }

        public void Init(DriverConfig driver,UnityEngine.Material lockedMaterial)
        {
            _config = driver;
            _lockedMaterial = lockedMaterial;
            Title = driver.Title;

            // With MaxLevel 1, one upgrade takes the driver from level 0 to 1, after which
            // IsUpgradeable is false.
            MaxLevel = 1;

            // Loading and transforming appearence
            GetComponent<CharTransformer>().SetSkin(_config.Id +"");

            GetComponent<JumpBehaviour>().enabled = false;
            GetComponent<UnityEngine.CharacterController>().enabled = false;

            _upgradeItem = GameManager.Instance.SaveGame.GetItem(UpgradeItemType.Driver, _config.Id + "");
            _renderer = GetComponentInChildren<UnityEngine.SkinnedMeshRenderer>();
            _defaultMaterial = _renderer.material;

            UpdateData();
        }

        public override void UpdateData()
        {
            // Unlike CarUpgradeItem, the save record is not fetched again here, so this uses the
            // record read in Init.
            Level = _upgradeItem.Level;  
            IsUpgradeable = Level < MaxLevel;
            // With Parts 5 at level 0 and 2 parts saved, 5 * 1 - 2 = 3 parts remain.
            PartsTillNextLevel = (_config.Parts * (Level + 1)) - _upgradeItem.Parts;

            if (IsUpgradeable)
                Details = "???";
            else
                Details = I2.Loc.LocalizationManager.GetTermTranslation("Driverz/" + _config.Title, I2.Loc.LocalizationManager.IsRight2Left, 0, false);

            base.UpdateData();

            // Drivers never get an action button, whatever base.UpdateData set.
            HasActionButton = false;
        }
    }
}
