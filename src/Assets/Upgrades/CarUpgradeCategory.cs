/*
 * Builds a row of car items from the game's car configuration and lets the caller step through
 * them with a clamped index. Init instantiates each car prefab, spaces the cars by ItemSpacer and
 * attaches a CarUpgradeItem. Init must run before any index-based member, since _items is null
 * until then. Activating a car clears the active flag on the saved car items and sets it on the
 * current one.
 */
namespace Assets.Upgrades
{
    using Enum;
    using Scripts;
    using Scripts.Upgrades.Cars;
    using System.Collections.Generic;
    using UnityEngine;

    public class CarUpgradeCategory : MonoBehaviour, IUpgradeCategory
    {
        public Vector3 CameraLookDistance;
        public Vector3 CameraMoveDistance;

        public string Title
        {
            get
            {
                return I2.Loc.ScriptLocalization.Label.car;
            }
        }

        public UpgradeGameObject[] GameObjects { get; private set; }

        private int _itemIndex;
        private CarUpgradeItem[] _items;
        public Vector3 ItemSpacer;
        public Vector3 ItemRotation;

        public int ItemCount
        {
            get { return _items.Length; }
        }

        public string CurrentItemNumber
        {
            // One-based for display: index 0 with 3 cars gives "1/3".
            get { return (_itemIndex + 1) + "/" + _items.Length; }
        }

        Vector3 IUpgradeCategory.CameraLookDistance
        {
            get { return CameraLookDistance; }
        }

        Vector3 IUpgradeCategory.CameraMoveDistance
        {
            get { return CameraMoveDistance; }
        }

        public bool HasActivateFunction
        {
            get { return true; }
        }

        /// <summary>
        /// Deactivates every saved car, then activates the current one.
        /// </summary>
        public void SetCurrentItemActive()
        {
            var all = GameManager.Instance.SaveGame.GetItems(UpgradeItemType.Car);

            foreach (var item in all)
            {
                item.IsActive = false;
            }
            _items[_itemIndex].UpgradeItem.IsActive = true;
        }

        public IUpgradeItem CurrentItem
        {
            get
            {
                return _items[_itemIndex];
            }
        }

        public void Init()
        {
            List<Assets.Config.CarConfig> cars = GameManager.Instance.CarConfig.items;
            Vector3 spawningPosition = Vector3.zero;
            int index = 0;
            // The array is sized to the config count and filled in config order, so item i belongs
            // to config i.
            _items = new CarUpgradeItem[cars.Count];

            foreach (var carConfig in cars)
            {
                GameObject carGo = Instantiate(carConfig.Prefab);
                carGo.transform.SetParent(transform);
                carGo.transform.localPosition = spawningPosition;
                // Position is local to this category's transform, while rotation is set in world
                // space.
                carGo.transform.rotation = Quaternion.Euler(ItemRotation);
                CarUpgradeList carUpgrades = carGo.GetComponent<CarUpgradeList>();
                CarUpgradeItem carItem = carGo.AddComponent<CarUpgradeItem>();
                _items[index++] = carItem;

                // Each item gets the shared LockedMaterial and the prefab's own CarUpgradeList,
                // which CarUpgradeItem uses for its level count and for applying upgrades.
                carItem.Init(carConfig, LockedMaterial, carUpgrades);

                spawningPosition += ItemSpacer;
            }                              
        }

        public void ItemChange(bool left)
        {
            // Clamped rather than wrapped: stepping right at the last car stays there. With an
            // empty array the first check sets -1 and the second then resets it to 0.
            _itemIndex += left ? -1 : 1;

            if (_itemIndex > _items.Length - 1)
                _itemIndex = _items.Length - 1;
            if (_itemIndex < 0)
                _itemIndex = 0;
        }

        /// <summary>
        /// Linear search by Id; -1 means no car here has that id, which SetActiveItem takes as "not
        /// in this category".
        /// </summary>
        public int FindItemIndex(string id)
        {
            for (int i = 0; i < _items.Length; i++)
            {
                if (_items[i].Id == id)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Stored as given, so it must be a valid index such as one returned by FindItemIndex.
        /// </summary>
        public void SetItemIndex(int index)
        {
            _itemIndex = index;
        }

        public Material LockedMaterial;
    }
}
