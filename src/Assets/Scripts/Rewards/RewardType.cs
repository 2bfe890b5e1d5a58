namespace Assets.Scripts.Rewards
{
    /// <summary>
    /// What a reward or an unlock gives.
    /// </summary>
    public enum RewardType
    {
        Credits,
        Car,
        Driver,
        Weapon,
        Crate
    }
}
