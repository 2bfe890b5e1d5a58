namespace Assets.Scripts.Rewards
{
    /// <summary>
    /// The values index PrefabList.CratesBySize, so that array follows this order.
    /// </summary>
    public enum ChestSize
    {
        Small,
        Medium,
        Large,
        Huge
    }
}
