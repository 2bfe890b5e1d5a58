namespace Assets.Upgrades
{
    /// <summary>
    /// What an item's Upgrade or Action did; ActiveItemBehaviour reacts to each value.
    /// </summary>
    public enum ActionResult
    {
        None,
        PartAdded,
        Unlocked,
        NotEnoughCredits,
        CarSelected,
        UnlockedCrate
    }
}
