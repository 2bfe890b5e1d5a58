/*
 * Keys dialog prefabs; DialogController shows the one whose Dialog field matches.
 */
namespace Assets._syriLor
{
    public enum DialogEnum
    {
        FirstPlay,
        FirstUpgrades,
        SwipeRight,
        SwipeUp,
        MainMenu
    }
}
