/*
 * Kinds of item an upgrade can apply to.
 */
namespace Assets.Enum
{
    public enum UpgradeItemType
    {
        Car,
        Driver,
        Weapon,
        Crate
    }
}
