/*
 * Bullet kinds, with Standard as the zero default.
 */
namespace Assets.Scripts.Enum
{
    public enum Bullet
    {
        Standard,
        Big,
        Small,
        Shotgun
    }
}
