/*
 * Lets a type supply a read-only text describing itself.
 */
namespace Assets.Scripts
{
    public interface IInfoText
    {
        string InfoText { get; }
    }
}
