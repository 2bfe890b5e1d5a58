/*
 * Holds the label and fill amount that a progress bar displays.
 */
namespace Assets.Upgrades
{
    public class ProgressInfo
    {
        public string Title;
        public float Status;
    }
}
