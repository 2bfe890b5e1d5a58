/*
 * Inspector-driven test buttons that build a chest of each size from the shared upgrade item list
 * and log its size, its number of contents and each item's id and type.
 */
using Assets.Enum;
using Assets.Scripts.Misc;
using TMPro;
using UnityEngine;
using Assets.Scripts.Rewards;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Test
{
    public class TestDiceGame : MonoBehaviour
    {
        public UnlockList Unlocks;

        // Use this for initialization
        void Start() {
            RollDice();
        }
        
        public void RollDice() {
             
        }

        public void CreateSmallChest()
        {
            // Each Create method differs only in the ChestSize passed to the factory.
            var chest = ChestFactory.GetFilledChest(ChestSize.Small, UpgradeItemList.Instance);
            Log(chest);
        }

        public void CreateMediumChest()
        {
            var chest = ChestFactory.GetFilledChest(ChestSize.Medium, UpgradeItemList.Instance);
            Log(chest);
        }

        public void CreateLargeChest()
        {
            var chest = ChestFactory.GetFilledChest(ChestSize.Large, UpgradeItemList.Instance);
            Log(chest);
        }

        public void CreateHugeChest()
        {
            var chest = ChestFactory.GetFilledChest(ChestSize.Huge, UpgradeItemList.Instance);
            Log(chest);
        }

        private void Log(Chest chest)
        {
            // Contents is read as a counted collection of UpgradeItem entries; an empty chest logs
            // only this line.
            Debug.Log("Chest: " + chest.Size + " Contents: " + chest.Contents.Count);
            foreach (UpgradeItem c in chest.Contents)
            {
                Debug.Log(c.Id + " (" + c.ItemType + ")");
            }
        }
    }
}
