/*
 * Drives the upgrade screen. It collects the non-empty categories, keeps a wrapping category
 * index, and forwards item steps and selections to the current category and the active item
 * display. Swipes and arrow keys both go through _navigationAllowed, and each move posts a
 * SwipeItem event that advances the tutorial dialogs. Start builds _categories and reads the
 * credits template before Update can navigate. Activating an item or pressing the menu saves and
 * then loads the game scene.
 */
namespace Assets.Upgrades
{
    using Assets.Scripts;
    using Assets.Scripts.Upgrades;
    using System.Collections.Generic;
    using System.Linq;
    using TMPro;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityStandardAssets.Utility;

    public class UpgradeController : MonoBehaviour
    {
        #region variables

        public TextMeshProUGUI CreditsText;
        public TextMeshProUGUI CategoryText;

        public Light DirectionalLight;

        public GameObject[] Categories;

        public InAppPurchaseController InAppPurchases;

        public GestureBehaviour Gestures;

        /// <summary>
        /// Only categories with at least one item after Init land here, so indices refer to this
        /// filtered array and not to Categories.
        /// </summary>
        public IUpgradeCategory[] _categories;
        public TextMeshProUGUI CategoryNumber;
        private string _creditsTextTemplate;
        public ActiveItemBehaviour ActiveItemBehaviour;
        #endregion

        public GameObject[] HideOnChestOpening;

        public void PostButtonClickedEvent()
        {
            Events.Post(this, EventEnum.ButtonClicked, null);
        }

        public IUpgradeCategory Category
        {
            get
            {
                // Indexes the filtered array, so at least one category must have items.
                return _categories[_categoryIndex];
            }
        }

        private CameraFollowAndLookAt _camFollow;

        private void Awake()
        {
            _camFollow = Camera.main.GetComponent<CameraFollowAndLookAt>();
            Gestures.OnSwipe.AddListener(Swipe);
            InAppPurchases.OnInstantUpgradeBought.AddListener(InstantUpgradeBought);
        }

        private int _categoryIndex;        
        private Assets._syriLor.DialogBehaviour _swipeRightDialog;
        private Assets._syriLor.DialogBehaviour _swipeUpDialog;

        /// <summary>
        /// Swiping left steps to the next item and right to the previous; the right arrow key below
        /// also steps forward.
        /// </summary>
        void Swipe(GestureBehaviour.SwipeDirection dir)
        {
            if (!_navigationAllowed)
                return;            

            if (dir == GestureBehaviour.SwipeDirection.Left)
                ItemClick(false);
            if (dir == GestureBehaviour.SwipeDirection.Right)
                ItemClick(true);

            if (dir == GestureBehaviour.SwipeDirection.Up)
                CategoryClick(false);
            if (dir == GestureBehaviour.SwipeDirection.Down)
                CategoryClick(true);
        }

        private bool _navigationAllowed = true;
        /// <summary>
        /// Blocks both swipe and keyboard navigation; nothing in this controller sets it back.
        /// </summary>
        public void DisableNavigation()
        {
            _navigationAllowed = false;
        }

        private void InstantUpgradeBought()
        {
            ActiveItemBehaviour.UpgradeButtonClick(true, true);
        }

        void Start()
        {
            List<IUpgradeCategory> categories = new List<IUpgradeCategory>();

            foreach (GameObject go in Categories)
            {
                IUpgradeCategory category = go.GetComponent<IUpgradeCategory>();
                category.Init();
                // Init runs on every category before the emptiness check, so empty categories are
                // still built but left out.
                if (category.ItemCount == 0)
                    continue;

                categories.Add(category);
            }

            _categories = categories.ToArray();
            // The label's initial text serves as the format string that UpdateCredits fills with
            // the current credits.
            _creditsTextTemplate = CreditsText.text;
            
            UpdateCredits();
            UpdateCategory();

            Events.AddListener(this, EventEnum.SwipeItem, SwipeItemEvent);


            //initial dialog
            _syriLor.DialogController.Instance.Show(Assets._syriLor.DialogEnum.FirstUpgrades, FirstUpgradesDialogClosed, null, true);
        }

        private void FirstUpgradesDialogClosed(int result)
        {
            _swipeRightDialog = _syriLor.DialogController.Instance.Show(Assets._syriLor.DialogEnum.SwipeRight, NullDialogClosed, null, true);
        }

        private void SwipeItemEvent(object options)
        {
            // Only the first swipe after SwipeRight opens advances the tutorial; later swipes find
            // the field null.
            if (_swipeRightDialog != null)
            {
                _swipeRightDialog.Close();
                _swipeRightDialog = null;

                _swipeUpDialog = _syriLor.DialogController.Instance.Show(Assets._syriLor.DialogEnum.SwipeUp, NullDialogClosed, null, true);
            }
        }

        private void NullDialogClosed(int result)
        {
        }

        public void OnAddCreditsClick()
        {
            LoadingController.Instance.Load("shop", false, false, true);
        }

        void Update()
        {
            ProcessInputs();
        }

        void ProcessInputs()
        {
            if (!_navigationAllowed)
                return;

            if (Input.GetKeyUp(KeyCode.RightArrow))
                ItemClick(false);
            if (Input.GetKeyUp(KeyCode.LeftArrow))
                ItemClick(true);

            if (Input.GetKeyUp(KeyCode.UpArrow))
                CategoryClick(false);
            if (Input.GetKeyUp(KeyCode.DownArrow))
                CategoryClick(true);
        }

        public void CategoryClick(bool left)
        {
            // SwipeItemEvent listens for this event, so category moves feed the tutorial chain as
            // well.
            Events.Post(this, EventEnum.SwipeItem, null);

            //move index
            _categoryIndex += left ? -1 : 1;
            // Categories wrap, unlike items: with 3 categories, stepping right from index 2 gives
            // 0, and left from 0 gives 2.
            if (_categoryIndex > _categories.Length - 1)
                _categoryIndex = 0;
            if (_categoryIndex < 0)
                _categoryIndex = _categories.Length - 1;

            //update
            UpdateCategory();

            if(_swipeUpDialog != null)
            {
                _swipeUpDialog.Close();
                _swipeUpDialog = null;
            }
        }

        /// <summary>
        /// Moves the camera offsets to the new category, then refreshes the item display.
        /// UpdateItem overwrites CategoryText with the title plus the item number.
        /// </summary>
        private void UpdateCategory()
        {
            _camFollow.MoveDistance = Category.CameraMoveDistance;
            _camFollow.LookDistance = Category.CameraLookDistance;

            CategoryText.text = Category.Title;
            CategoryNumber.text = (_categoryIndex + 1) + "/" + _categories.Length;
            UpdateItem();
        }

        public void MenuClick()
        {          
            SaveLoadManager.Save();
            LoadingController.Instance.Load("game", false, false, true);
        }

        public void ItemClick(bool left)
        {
            Events.Post(this, EventEnum.SwipeItem, null);

            Category.ItemChange(left);
            UpdateItem();
        }

        private void UpdateItem()
        {
            ActiveItemBehaviour.SetItem(Category.CurrentItem);

            // The alpha tag dims the item number after the title, for example "Car 2/5".
            CategoryText.text = Category.Title + "<alpha=#99> " + Category.CurrentItemNumber + "</color>";
        }

        public void SetActiveItem(string id)
        {
            // Categories are searched in order and the first match wins; if none matches, a
            // message naming the id is added.
            bool found = false;

            //find the correct category
            for (int categoryIndex = 0; categoryIndex < _categories.Length; categoryIndex++)
            {
                IUpgradeCategory itemCategory = _categories[categoryIndex];
                int itemIndex = itemCategory.FindItemIndex(id);
                if (itemIndex > -1) //found
                {
                    _categoryIndex = categoryIndex;
                    // The category switch comes first, which briefly shows its previously selected
                    // item; SetItemIndex and UpdateItem then move the display to the found item.
                    UpdateCategory();

                    itemCategory.SetItemIndex(itemIndex);
                    UpdateItem();

                    found = true;

                    break;
                }
            }

            //not found
            if (!found)
                MessageController.Instance.Add(id + " not found");           
        }
       
        public void UpdateCredits()
        {
            CreditsText.text = string.Format(_creditsTextTemplate, GameManager.Instance.SaveGame.Statistics.CurrentCredits);
        }        

        private void UnlockDone()
        {
            DirectionalLight.gameObject.SetActive(true);
        }

        public void ActivateClick()
        {
            // For crate and driver categories this does nothing. Saving comes after activation so
            // the chosen car is stored before the game scene loads.
            Category.SetCurrentItemActive();
            UpdateItem();
            SaveLoadManager.Save();
            LoadingController.Instance.Load("game", false, false, true);
        }
    }
}
