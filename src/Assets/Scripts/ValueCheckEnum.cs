/*
 * Counters the game can check, covering sessions, opened pages, ads, distance, kills, unlocks,
 * upgrades, shares and collected credits.
 */
namespace Assets.Scripts
{
    public enum ValueCheckEnum
    {
        TimesPlayed,
        TimesAppOpened,
        CreditPageOpened,
        ShopPageOpened,
        AdsWatched,
        MeterDrivenThisTime,
        MeterDrivenTotal,
        WarehouseStops,
        ZombiesRunOver,
        ZombiesShot,
        ZombiesKilled,
        MultiKills,
        ScreensShared,
        UnlockedDriverz,
        UnlockedCarz,
        UnlockedWeaponz,
        UpgradedDriverz,
        UpgradedCarz,
        UpgradedWeaponz,
        CreditsCollected
    }
}
