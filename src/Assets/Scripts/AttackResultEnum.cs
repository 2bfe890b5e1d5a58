/*
 * Outcomes of an attack, from out of range through a kill.
 */
namespace Assets.Scripts
{
    public enum AttackResultEnum
    {
        OutOfRange,
        Reloading,
        Miss,
        Hit,
        Kill
    }
}
