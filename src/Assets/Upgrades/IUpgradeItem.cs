namespace Assets.Upgrades
{
    using UnityEngine;

    /// <summary>
    /// One item of a category as the item panel and the lock panel show it.
    /// </summary>
    public interface IUpgradeItem
    {
        string Id { get; }
        Assets.Enum.UpgradeItemType ItemType { get; }
        GameObject GameObject { get; }
        string Title { get; }
        string Details { get; }
        int Level { get; }
        int MaxLevel { get; }
        bool IsUpgradeable { get; }
        int TotalPartCostTillNextLevel { get; }
        ProgressInfo Progress { get; }
        bool HasActionButton { get; }
        string ActionButtonText { get; }
        bool IntervalUpdateRequired { get; }

        void UpdateData();
        ActionResult Upgrade(bool forFree, bool addAllRequiredParts);
        ActionResult Action(bool forFree);
    }
}
