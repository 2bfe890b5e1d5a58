/*
 * Lists character kinds, split into driver and zombie roles and ragdolls.
 */
namespace Assets.Enum
{
    public enum CharType
    {
        AttackDriver,
        AttackZombie,
        Ragdoll,
        Simple,
        WaitingDriver,
        SearchDriver
    }
}
