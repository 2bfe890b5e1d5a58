namespace Assets.Scripts.Enum
{
    /// <summary>
    /// UiController keeps one held-state slot per value, indexed by the value, so the values run
    /// from 0 to count-1 without gaps.
    /// </summary>
    public enum ButtonEnum
    {
        Menu,
        Upgrades,
        Resume,
        Reset,
        Video,
        Pause,
        Start,
        Home,
        Drive,
        Shop,
        Settings,
        DiceThrow,
        Crates,
        Dice,
        Left,
        Right,
        AddCredits,
        Back,
        Leaderboard,
        Achievements,
        Credits,
        Swap,
        Shoot
    }
}
