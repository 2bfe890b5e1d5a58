using System.Collections.Generic;

namespace Assets
{
    /// <summary>
    /// The save game's upgrade items, as the chests draw from them.
    /// </summary>
    public class UpgradeItemList
    {
        private static readonly UpgradeItemList _instance = new UpgradeItemList();

        public static UpgradeItemList Instance
        {
            get { return _instance; }
        }

        public List<UpgradeItem> Items
        {
            get { return GameManager.Instance.SaveGame.Items; }
        }
    }
}
