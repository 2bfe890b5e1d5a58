namespace Assets.Upgrades
{
    using UnityEngine;

    /// <summary>
    /// One browsable row of the garage (cars, drivers, crates) as UpgradeController uses it.
    /// </summary>
    public interface IUpgradeCategory
    {
        string Title { get; }
        int ItemCount { get; }
        string CurrentItemNumber { get; }
        Vector3 CameraLookDistance { get; }
        Vector3 CameraMoveDistance { get; }
        IUpgradeItem CurrentItem { get; }

        void Init();
        void ItemChange(bool left);
        int FindItemIndex(string id);
        void SetItemIndex(int index);
        void SetCurrentItemActive();
    }
}
