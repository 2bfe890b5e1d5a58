/*
 * Declares the weapon models and the animation sets used to hold them. Blank lines only group
 * weapon families; values still count on from zero without gaps.
 */
namespace Assets.Enum
{
    public enum Weapon
    {
        SA_Wep_Pistol,
        SA_Wep_DesertEagle,
        SA_Wep_RevolverA,
        SA_Wep_RevolverB,
        SA_Wep_Nailgun,

        SA_Wep_USP45Pistol,

        SA_Wep_TMPSMG,

        SA_Wep_AssaultRifle01,
        SA_Wep_AssaultRifle02,

        SA_Wep_Rifle01,
        SA_Wep_Rifle02,

        SA_Wep_DoublebarrelShotgun,
        SA_Wep_SawnOffShotgun,
        SA_Wep_Shotgun,

        SA_Wep_Minigun,
    }

    public enum WeaponAnimation
    {
        Unarmed,
        Handgun,
        Automatic,
        Automatic2,
        Shotgun,
        Rifle,
        Rifle2,
        Submachine,
        RpgShoot,
        MiniGun,
    }
}
