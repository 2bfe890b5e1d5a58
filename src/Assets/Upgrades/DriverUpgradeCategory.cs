/*
 * Builds the driver row by instantiating one shared waiting-driver prefab per driver config and
 * attaching a DriverUpgradeItem, which reskins it. Drivers are spaced by DriverSpacer in local
 * space and rotated by DriverRotation. Navigation clamps the selected index, and FindItemIndex
 * maps an id back to its position. Drivers have no activate function, so SetCurrentItemActive does
 * nothing.
 */
namespace Assets.Upgrades
{
    using Scripts;
    using System.Collections.Generic;
    using UnityEngine;

    public class DriverUpgradeCategory : MonoBehaviour, IUpgradeCategory
    {
        public Vector3 CameraLookDistance;
        public Vector3 CameraMoveDistance;

        public string Title
        {
            get
            {
                return I2.Loc.ScriptLocalization.Label.driver;
            }
        }

        public UpgradeGameObject[] GameObjects { get; private set; }

        private int _itemIndex;
        private DriverUpgradeItem[] _items;
        public Material LockedMaterial;
        public Vector3 DriverSpacer;
        public Vector3 DriverRotation;

        public int ItemCount
        {
            get { return _items.Length; }
        }

        public string CurrentItemNumber
        {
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
            get { return false; }
        }

        public void SetCurrentItemActive()
        {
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
            List<Assets.Config.DriverConfig> values = GameManager.Instance.DriverConfig.items;

            Vector3 spawningPosition = Vector3.zero;
            int index = 0;
            _items = new DriverUpgradeItem[values.Count];

            // Every driver starts from this prefab; each item's Init sets its look through its
            // skin.
            GameObject prefab = PrefabList.Instance.CharWaitingDriver;

            foreach (var driverConfig in values)
            {
                GameObject driver = Instantiate(prefab);
                driver.transform.SetParent(transform);
                driver.transform.localPosition = spawningPosition;
                // Position is local to the category, while rotation is in world space, as with
                // cars.
                driver.transform.rotation = Quaternion.Euler(DriverRotation);
                DriverUpgradeItem driverItem = driver.AddComponent<DriverUpgradeItem>();
                _items[index++] = driverItem;

                // Init reads the CharTransformer, JumpBehaviour, CharacterController and skinned
                // renderer from this instance, so the prefab must carry them.
                driverItem.Init(driverConfig, LockedMaterial);

                spawningPosition += DriverSpacer;
            }                               
        }

        /// <summary>
        /// Clamped at both ends: stepping left at index 0 stays at 0.
        /// </summary>
        public void ItemChange(bool left)
        {
            _itemIndex += left ? -1 : 1;

            if (_itemIndex > _items.Length - 1)
                _itemIndex = _items.Length - 1;
            if (_itemIndex < 0)
                _itemIndex = 0;
        }

        /// <summary>
        /// Returns -1 when no driver has this id.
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
        /// Stored unchecked, so it must be a valid index such as one returned by FindItemIndex.
        /// </summary>
        public void SetItemIndex(int index)
        {
            _itemIndex = index;
        }
    }
}
