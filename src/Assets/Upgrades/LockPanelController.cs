/*
 * Shows an item's progress title and fill bar, refreshing once per second while the item has
 * progress info. Awake keeps the labels' initial texts as templates, and SetInfo starts the
 * repeating refresh.
 */
namespace Assets.Upgrades
{
    using Assets.Scripts;
    using System;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class LockPanelController : MonoBehaviour
    {
        public TextMeshProUGUI Text;
        string _textTemplate;

        public GameObject UnlockButton;

        public Image ProgressBar;
        private IUpgradeItem _item;
        public TextMeshProUGUI BuyButtonText;
        private string _buyTemplate;

        private void Awake()
        {
            _textTemplate = Text.text;
            _buyTemplate = BuyButtonText.text;
        }

        void Start()
        {

        }

        public void SetInfo(IUpgradeItem item)
        {
            _item = item;
            // The whole panel is hidden for items without progress, and no refresh is scheduled
            // for them.
            bool progressInfoNeeded = _item.Progress != null;
            gameObject.SetActive(progressInfoNeeded);

            if (!progressInfoNeeded)
                return;

            InvokeRepeating("UpdateInfo", 0, 1);
        }

        private void UpdateInfo()
        {
            // Checked again on each tick; if Progress has become null, only the bar is hidden and
            // the text keeps its last value.
            bool progressInfoNeeded = _item.Progress != null;
            ProgressBar.gameObject.SetActive(progressInfoNeeded);

            if (!progressInfoNeeded)
                return;

            Text.text = _item.Progress.Title;
            ProgressBar.fillAmount = _item.Progress.Status;
        }
    }
}
