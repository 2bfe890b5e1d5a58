/*
 * Visual themes a road block can use: city, forest or beach.
 */
namespace Assets.Enum
{
    public enum RoadBlockTheme
    {
        City,
        Forest,
        Beach,
    }
}
