/*
 * Represents one saved crate as an item that counts down to its unlock time and then offers an
 * open action. Init looks up the chest config for the crate's size and calls UpdateData.
 * UpdateData either formats the remaining time and progress fraction or switches to the unlocked
 * state, and IntervalUpdateRequired returns true to ask for repeated refreshes. Action fills a
 * chest for the crate's size and exposes its contents through UnlockedCrateContents. Level members
 * are never set beyond their defaults, and Upgrade always throws.
 */
namespace Assets.Upgrades
{
    using Assets.Config;
    using Assets.Enum;
    using Assets.Scripts;
    using Assets.Scripts.Rewards;
    using Assets.Scripts.Upgrades;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using UnityEngine;
    using VoxelBusters.NativePlugins;

    public class CrateUpgradeItem : MonoBehaviour, IUpgradeItem
    {
        #region variables

        /// <summary>
        /// Each part uses two digits: 1 hour 5 minutes 9 seconds formats as 01h05m09s, with the
        /// unit letters shrunk by the rich-text size tags.
        /// </summary>
        const string _timeTemplate = "{0:00}<size=-15>h</size>{1:00}<size=-15>m</size>{2:00}<size=-15>s</size>";
        #endregion

        #region private variables

        private Crate _crate;
        private ChestConfig _config;

        #endregion

        #region public properties

        public string NextLevelTitle { get; protected set; }

        public Crate Crate
        {
            get { return _crate; }
        }        

        public bool HasActionButton { get; private set; }

        public string ActionButtonText { get; private set; }

        public List<UpgradeItem> UnlockedCrateContents { get; private set; }

        public UpgradeItem UpgradeItem
        {
            // Crates have no save-game upgrade record, so this is null.
            get { return null; }
        }
        #endregion

        public int PartsTillNextLevel { get; protected set; }

        public int Level { get; protected set; }

        public bool IsUpgradeable { get; protected set; }

        public string NextLevelDetails { get; protected set; }

        public int MaxLevel { get; protected set; }

        public ActionResult Upgrade(bool forFree, bool addAllRequiredParts)
        {
            // Crates are opened through Action and never upgraded, so any call throws.
            throw new Exception("invalid call");
        }

        public ActionResult Action(bool forFree)
        {
            //show
            try
            {
                // A successful fill replaces UnlockedCrateContents with a list copy of the chest
                // contents.
                var chest = ChestFactory.GetFilledChest(_crate.Size, UpgradeItemList.Instance);
                UnlockedCrateContents = chest.Contents.ToList();
            }
            catch (NoUnlocksRemainingException)
            {
                Events.Post(this, EventEnum.ErrorOccured, null);
                NPBinding.UI.ShowAlertDialogWithSingleButton("Error", "No items remaining to unlock, cannot open. Please wait for game updates with more content. Sorry, you are just too good in this game!", "ok", _errorClosed);
                return ActionResult.None;
            }

            return ActionResult.UnlockedCrate;
        }

        /// <summary>
        /// Handler for the alert's single button; closing the alert triggers nothing further.
        /// </summary>
        private void _errorClosed(string _buttonPressed)
        {
            
        }

        public string Id
        {
            // The same empty id for every crate, so crates cannot be found by id.
            get { return string.Empty; }
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public int TotalPartCostTillNextLevel
        {
            get { return 0; }
        }

        public bool IntervalUpdateRequired
        {
            get
            {
                return true;
            }
        }

        public UpgradeItemType ItemType
        {
            get
            {
                return UpgradeItemType.Crate;
            }
        }

        public ProgressInfo Progress { get; private set; }
        public string Title { get; private set; }

        public string Details
        {
            get
            {
                var sb = new StringBuilder();             
                // The item count comes first, followed by the gear sprite tag. A blank line
                // follows, then each configured item type on its own line; types other than car,
                // driver and weapon add no line.
                sb.AppendLine(I2.Loc.ScriptLocalization.Label.contains + " " + _config.ContainingItemAmount + "<sprite=\"iconlist\" name=\"Gear\">");
                sb.AppendLine();

                foreach (UpgradeItemType type in _config.UpgradeItemTypes)
                {
                    switch (type)
                    {
                        case UpgradeItemType.Car:
                            sb.AppendLine(I2.Loc.ScriptLocalization.Label.car);
                            break;
                        case UpgradeItemType.Driver:
                            sb.AppendLine(I2.Loc.ScriptLocalization.Label.driver);
                            break;
                        case UpgradeItemType.Weapon:
                            sb.AppendLine(I2.Loc.ScriptLocalization.Label.weapon);
                            break;
                    }
                }


                return sb.ToString();
            }
        }

        public void Init(Crate crate, string listNo)
        {
            _crate = crate;
            // The config is chosen by crate size, so crates of the same size share title and
            // details.
            ChestConfig config = GameManager.Instance.ChestConfig.GetConfig(crate.Size);
            _config = config;
            Title = config.LocalizedTitle;
            IsUpgradeable = false;
            // Progress must exist before UpdateData writes into it.
            Progress = new ProgressInfo();

            UpdateData();
        }

        void Start()
        {

        }

        /// <summary>
        /// Once the time left until unlock reaches zero, the crate switches to its unlocked state.
        /// </summary>
        public void UpdateData()
        {
            // Compared against local time; zero or less means the unlock time has passed.
            TimeSpan timeLeft = _crate.UnlockTime - DateTime.Now;

            if (timeLeft.TotalSeconds <= 0)
            {
                // Stops a repeating "UpdateTime" invoke on this component, if one was scheduled,
                // before the unlocked state is set.
                CancelInvoke("UpdateTime");
                SetUnlocked();
                return;
            }

            // Only hours, minutes and seconds are shown, so whole days drop out: 1 day 2 hours
            // left shows as 02h00m00s.
            Progress.Title = string.Format(_timeTemplate, Mathf.Abs(timeLeft.Hours), Mathf.Abs(timeLeft.Minutes), Mathf.Abs(timeLeft.Seconds));
            
            // The whole wait is negative, so Abs makes the ratio the fraction still waiting: 30 of
            // 60 minutes left gives 0.5, shown as Status 0.5.
            TimeSpan totalWait = _crate.StartTime - _crate.UnlockTime;
            float ratio = Mathf.Abs((float)timeLeft.Ticks / (float)totalWait.Ticks);

            // Inverted so the bar fills as time passes: 45 of 60 minutes left gives a ratio of
            // 0.75 and a Status of 0.25.
            Progress.Status = 1 - ratio;
        }

        void SetUnlocked()
        {
            // Zeroed time and a full bar mark the crate as ready, and the open button first
            // appears here.
            Progress.Title = string.Format(_timeTemplate, 0, 0, 0);
            Progress.Status = 1;
            HasActionButton = true;
            ActionButtonText = "<sprite=\"iconlist\" name=\"Unlocked\"> " + I2.Loc.ScriptLocalization.Label.open;
        }
    }
}
