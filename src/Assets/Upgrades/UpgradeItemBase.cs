using UnityEngine;

namespace Assets.Upgrades
{
    public abstract class UpgradeItemBase : MonoBehaviour, IUpgradeItem
    {
        private const string _buyTextTemplate =
            "<sprite=\"iconlist\" name=\"Credit\"> {0}";

        public abstract int PartsRequired { get; }

        /// <summary>
        /// You must specify this parameter. It will request to be updated repeatedly after start.
        /// </summary>
        public abstract bool IntervalUpdateRequired { get; }

        public abstract string Id { get; }

        public abstract Enum.UpgradeItemType ItemType { get; }

        protected Material _defaultMaterial;
        protected Renderer _renderer;
        protected UpgradeItem _upgradeItem;

        protected Material _lockedMaterial;

        public GameObject GameObject
        {
            get
            {
                return gameObject;
            }
        }
        public int TotalPartCostTillNextLevel
        {
            get
            {
                // Each remaining part costs 5 credits. For example, 3 parts left gives 15 credits.
                // This full amount is charged when all remaining parts are added at once.
                return PartsTillNextLevel * GameConstants.CreditsPerPart;
            }
        }
        public ProgressInfo Progress { get; protected set; }
        public string Title { get; protected set; }
        public int PartsTillNextLevel { get; protected set; }
        public int Level { get; protected set; }
        public bool IsUpgradeable { get; protected set; }
        public string NextLevelDetails { get; protected set; }
        public int MaxLevel { get; protected set; }
        public UpgradeItem UpgradeItem
        {
            get
            {
                return _upgradeItem;
            }
        }
        public string Details { get; protected set; }
        public string NextLevelTitle { get; protected set; }
        public bool HasActionButton { get; protected set; }
        public string ActionButtonText { get; protected set; }

        protected UpgradeItemBase()
        {

        }

        protected abstract void OnUpgraded(int newLevel);

        /// <summary>
        /// Adds parts to the current item and upgrades it once the required parts are reached.
        /// </summary>
        /// <param name="forFree">If True then total part cost will be considered 0.</param>
        /// <param name="addAllRequiredParts">Add all required parts instead of one.</param>
        public virtual ActionResult Upgrade(bool forFree, bool addAllRequiredParts)
        {
            // Paying is checked and deducted before any part is added, so a failed payment leaves
            // the parts and level unchanged. A single part costs GameConstants.CreditsPerPart.
            if (!forFree)
            {
                var stats = GameManager.Instance.SaveGame.Statistics;
                var cost = addAllRequiredParts ? TotalPartCostTillNextLevel : GameConstants.CreditsPerPart;
                if (stats.CurrentCredits < cost)
                {
                    MessageController.Instance.Add("not enough<sprite=\"iconlist\" name=\"Credit\">");
                    return ActionResult.NotEnoughCredits;
                }
                MessageController.Instance.Add("-" + cost + "<sprite=\"iconlist\" name=\"Credit\">");
                stats.CurrentCredits -= cost;
            }

            // With addAllRequiredParts the count jumps by exactly what is missing, so the level-up
            // check below is always met.
            _upgradeItem.Parts += addAllRequiredParts ? PartsTillNextLevel : 1;
            // On reaching the threshold the level rises by one and parts reset to 0. Any surplus
            // parts are not carried over.
            if (_upgradeItem.Parts >= PartsRequired)
            {
                _upgradeItem.Level++;
                _upgradeItem.Parts = 0;
                // Runs before UpdateData so the derived class can change level-dependent values
                // that UpdateData then reads.
                OnUpgraded(_upgradeItem.Level);
                UpdateData();
                return ActionResult.Unlocked;
            }

            UpdateData();
            return ActionResult.PartAdded;
        }

        public virtual void UpdateData()
        {
            // Needs _renderer and both materials assigned beforehand.
            _renderer.material = _upgradeItem.Unlocked ? _defaultMaterial : _lockedMaterial;

            HasActionButton = true;
            ActionButtonText = string.Format(_buyTextTemplate, TotalPartCostTillNextLevel);
            // Progress stays null for items that are not upgradeable.
            Progress = null;

            if (!IsUpgradeable)
            {
                return;
            }

            var progressTitle = "<sprite=\"iconlist\" name=\"Gear\"> " + PartsTillNextLevel;
            // For example, 2 of 4 parts gives a status of 0.5. With no parts the status is 0.
            Progress = new ProgressInfo() { Title = progressTitle, Status = _upgradeItem.Parts > 0 ? (float)_upgradeItem.Parts / PartsRequired : 0 };
        }

        public virtual ActionResult Action(bool forFree)
        {
            return ActionResult.None;
        }
    }
}
