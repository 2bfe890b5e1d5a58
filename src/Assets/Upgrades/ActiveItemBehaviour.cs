namespace Assets.Upgrades
{
    using System.Collections;
    using TMPro;
    using UnityEngine;

    /// <summary>
    /// The item panel: shows the current item, runs its upgrade and action buttons and reacts to
    /// what they did. The texts' authored contents are format templates (LevelText "{0}/{1}",
    /// UpgradeButtonText "{0}" for the cost).
    /// </summary>
    public class ActiveItemBehaviour : MonoBehaviour
    {
        public UpgradeController Controller;
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI DetailsText;
        public TextMeshProUGUI LevelText;
        public LockPanelController LockPanel;

        public GameObject UpgradeButton;
        public TextMeshProUGUI UpgradeButtonText;
        public GameObject ActionButton;
        public TextMeshProUGUI ActionButtonText;
        public UpgradeButtonsBehaviour Buttons;

        /// <summary>
        /// Seconds each item of an opened crate is shown before and after it gets its part.
        /// </summary>
        public float CrateItemDelay = 1f;

        private IUpgradeItem _item;
        private string _levelTemplate;
        private string _upgradeTemplate;
        private CameraFollowAndLookAt _camFollow;

        void Awake()
        {
            _levelTemplate = LevelText.text;
            _upgradeTemplate = UpgradeButtonText.text;
            _camFollow = Camera.main.GetComponent<CameraFollowAndLookAt>();
        }

        public void SetItem(IUpgradeItem item)
        {
            _item = item;
            _camFollow.Target = item.GameObject.transform;
            LockPanel.SetInfo(item);
            ShowItem();
            // The buttons fly in again for each item, once they were placed (0.05 s after their Start).
            Buttons.Invoke("Show", 0.1f);

            // A crate counts down, so its data and buttons are refreshed each second.
            CancelInvoke("IntervalUpdate");
            if (item.IntervalUpdateRequired)
                InvokeRepeating("IntervalUpdate", 1, 1);
        }

        private void IntervalUpdate()
        {
            _item.UpdateData();
            ShowItem();
        }

        private void ShowItem()
        {
            TitleText.text = _item.Title;
            DetailsText.text = _item.Details;
            LevelText.gameObject.SetActive(_item.MaxLevel > 0);
            LevelText.text = string.Format(_levelTemplate, _item.Level, _item.MaxLevel);

            UpgradeButton.SetActive(_item.IsUpgradeable);
            UpgradeButtonText.text = string.Format(_upgradeTemplate, _item.TotalPartCostTillNextLevel);

            ActionButton.SetActive(_item.HasActionButton);
            ActionButtonText.text = _item.ActionButtonText;
        }

        public void UpgradeButtonClick()
        {
            UpgradeButtonClick(false, false);
        }

        /// <summary>
        /// Items at their top level (and crates) take no parts, so nothing happens for them.
        /// </summary>
        public void UpgradeButtonClick(bool forFree, bool addAllRequiredParts)
        {
            if (_item == null || !_item.IsUpgradeable)
                return;

            HandleResult(_item.Upgrade(forFree, addAllRequiredParts));
        }

        public void ActionButtonClick()
        {
            if (_item == null || !_item.HasActionButton)
                return;

            HandleResult(_item.Action(false));
        }

        private void HandleResult(ActionResult result)
        {
            switch (result)
            {
                case ActionResult.NotEnoughCredits:
                    // The item itself has queued the "not enough" message.
                    Events.Post(this, EventEnum.ErrorOccured, null);
                    break;
                case ActionResult.PartAdded:
                case ActionResult.Unlocked:
                    Events.Post(this, result == ActionResult.Unlocked ? EventEnum.UnlockedItem : EventEnum.PartAdded, null);
                    Controller.UpdateCredits();
                    SaveLoadManager.Save();
                    break;
                case ActionResult.CarSelected:
                    SaveLoadManager.Save();
                    LoadingController.Instance.Load("game", false, false, true);
                    break;
                case ActionResult.UnlockedCrate:
                    // Runs on the controller, so hiding this panel does not stop it.
                    Controller.StartCoroutine(OpenCrate((CrateUpgradeItem)_item, (CrateUpgradeCategory)Controller.Category));
                    return;
            }

            ShowItem();
        }

        /// <summary>
        /// Shows each item of the crate in turn and gives it its part, then removes the crate,
        /// saves and reloads the garage so the crate list is rebuilt.
        /// </summary>
        private IEnumerator OpenCrate(CrateUpgradeItem crate, CrateUpgradeCategory crateCategory)
        {
            Controller.DisableNavigation();
            foreach (var go in Controller.HideOnChestOpening)
            {
                go.SetActive(false);
            }

            foreach (UpgradeItem content in crate.UnlockedCrateContents)
            {
                Controller.SetActiveItem(content.Id);
                yield return new WaitForSeconds(CrateItemDelay);
                UpgradeButtonClick(true, false);
                yield return new WaitForSeconds(CrateItemDelay);
            }

            crateCategory.DeleteCurrentCrate();
            SaveLoadManager.Save();
            // UnlockDone (private) turns the light, hidden with HideOnChestOpening, back on; the reload
            // undoes the rest (navigation, hidden objects, the opened crate's object).
            Controller.SendMessage("UnlockDone");
            LoadingController.Instance.Load("upgrades", false, false, true);
        }
    }
}
