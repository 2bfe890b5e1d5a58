/*
 * A left-or-right choice, with None as the default value zero.
 */
namespace Assets.Enum
{
    public enum Direction
    {
        None,
        Left,
        Right
    }
}
