/*
 * Shows the saved crates as a row of browsable items, in reverse of their saved order. Init builds
 * one object per crate from the prefab for its size, stops its auto-move scripts and attaches a
 * CrateUpgradeItem labelled with its position. Navigation clamps the index like the car and driver
 * categories. DeleteCurrentCrate removes the selected crate from the save game but does not
 * rebuild _items.
 */
namespace Assets.Upgrades
{
    using I2.Loc;
    using Scripts.Rewards;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using VoxelBusters.NativePlugins;

    public class CrateUpgradeCategory : MonoBehaviour, IUpgradeCategory
    {
        public Vector3 CrateSpacer;
        public Vector3 CrateRotation;
        public Vector3 CameraLookDistance;
        public Vector3 CameraMoveDistance;

        private int _itemIndex;
        private CrateUpgradeItem[] _items;

        Vector3 IUpgradeCategory.CameraLookDistance
        {
            get { return CameraLookDistance; }
        }

        Vector3 IUpgradeCategory.CameraMoveDistance
        {
            get { return CameraMoveDistance; }
        }

        string IUpgradeCategory.Title
        {
            get { return I2.Loc.ScriptLocalization.Label.crate; }
        }

        public int ItemCount
        {
            get { return _items.Length; }
        }

        public string CurrentItemNumber
        {
            get { return (_itemIndex + 1) + "/" + _items.Length; }
        }

        public void Init()
        {
            InitCrates();           
        }

        private void InitCrates()
        {
            // ToList makes a new list, so the reversal changes only the display order and not the
            // saved collection.
            var crates = GameManager.Instance.SaveGame.Crates.ToList();
            crates.Reverse();

            Vector3 spawningPosition = Vector3.zero;
            int index = 0;
            _items = new CrateUpgradeItem[crates.Count];

            foreach (Crate crate in crates)
            {
                // The numeric value of the crate size indexes CratesBySize, so that array must
                // follow the size enum's order.
                int crateSize = (int)crate.Size;
                GameObject crateGO = PrefabList.Instance.CratesBySize[crateSize];
                GameObject guiItem = Instantiate(crateGO);
                guiItem.transform.SetParent(transform);
                // Unlike cars and drivers, the position is set in world space, so CrateSpacer
                // offsets do not depend on this category's position.
                guiItem.transform.position = spawningPosition;
                guiItem.transform.rotation = Quaternion.Euler(CrateRotation);

                // Disabling every auto-move-and-rotate script in the crate keeps the crate still
                // in the menu.
                var rotators = guiItem.GetComponentsInChildren<UnityStandardAssets.Utility.AutoMoveAndRotate>();
                foreach (var rotator in rotators)
                {
                    rotator.enabled = false;
                }

                CrateUpgradeItem item = guiItem.AddComponent<CrateUpgradeItem>();

                _items[index++] = item;
                // index has already been incremented here, so the label is one-based: the first of
                // 4 crates gets "1/4".
                item.Init(crate, index + "/" + crates.Count);

                spawningPosition += CrateSpacer;
            }
        }

        public void DeleteCurrentCrate()
        {
            // Only the save list changes. The item object and its _items slot stay until Init
            // builds the row again.
            GameManager.Instance.SaveGame.Crates.Remove(_items[_itemIndex].Crate);
        }

        public bool HasActivateFunction
        {
            get { return false; }
        }

        /// <summary>
        /// Crates have no activation, matching HasActivateFunction returning false.
        /// </summary>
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

        /// <summary>
        /// Clamped at both ends; an empty row ends at index 0.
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
        /// Every CrateUpgradeItem returns an empty Id, so any non-empty id gives -1 and an empty id
        /// matches the first crate.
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

        public void SetItemIndex(int index)
        {
            _itemIndex = index;
        }
    }
}
