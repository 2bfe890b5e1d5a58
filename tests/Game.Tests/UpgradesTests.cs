/*
 * Runs the upgrades and crates scenes through the Player's host and checks browsing, buying parts,
 * opening crates and the instant purchase against the save game. Prepare changes the SaveGame held
 * by GameManager and saves it before Start opens the scene. The tests then read that same object
 * through Save and Item. Some steps drive the UI with typed commands, others call category and
 * item methods directly to check their rules.
 */
using System;
using System.Linq;
using Assets;
using Assets.Enum;
using Assets.Scripts.Rewards;
using Assets.Upgrades;
using Player;
using SG;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Game.Tests
{
    public class UpgradesTests : PlayerTest
    {
        /// <summary>
        /// Id of the car shown first, whose parts and level most tests check.
        /// </summary>
        const string Classic = "SA_Veh_ClassicCar";

        static SaveGame Save { get { return GameManager.Instance.SaveGame; } }

        static UpgradeItem Item(UpgradeItemType type, string id) { return Save.GetItem(type, id); }

        /// <summary>
        /// The change goes to the same SaveGame object the tests read later, and is then written
        /// out.
        /// </summary>
        static void Prepare(Action<SaveGame> change)
        {
            change(Save);
            SaveLoadManager.Save();
        }

        /// <summary>
        /// True when any on-screen text contains the fragment; used for messages that have no fixed
        /// key.
        /// </summary>
        static bool Shows(string text) { return Host.Texts().Any(t => t.Value.Contains(text)); }

        [Fact]
        public void BrowseWithTheTutorialChain()
        {
            Start("upgrades");
            var button = Host.Find("Upgrade")[0].transform;
            var place = button.position;
            Assert.NotNull(Host.Text("FirstUpgradesText"));
            Run("wait 0.1");
            // The tutorial text is up, and 0.1 s later the Upgrade button has moved from its
            // place; it is back after Ok.
            Assert.NotEqual(place, button.position);
            Run("wait 2", "click Ok");
            Assert.Equal(place, button.position);
            Assert.NotNull(Host.Text("SwipeRightText"));

            // Swiping left reaches the second of 8 cars and swaps the swipe-right hint for
            // swipe-up.
            Run("swipe left", "wait 2");
            Assert.Equal(place, button.position);
            Assert.Equal("Classic Car Deluxe", Host.Text("Title"));
            Assert.Contains("2/8", Host.Text("Category"));
            Assert.Null(Host.Text("SwipeRightText"));
            Assert.NotNull(Host.Text("SwipeUpText"));

            // UpArrow switches to the second of two categories, drivers, and the camera follows
            // the waiting driver with the driver category's move distance.
            Run("key UpArrow");
            Assert.Equal("Eddie", Host.Text("Title"));
            Assert.Equal("2/2", Host.Text("CategoryNumber"));
            Assert.Null(Host.Text("SwipeUpText"));
            var cam = Find<CameraFollowAndLookAt>();
            Assert.Equal("WaitingDriver(Clone)", cam.Target.name);
            Assert.Equal(Find<DriverUpgradeCategory>().CameraMoveDistance, cam.MoveDistance);

            // Swiping up returns to the car category, which still has its second car.
            Run("swipe right", "key LeftArrow");
            Assert.Contains("1/22", Host.Text("Category"));
            Run("swipe up");
            Assert.Equal("1/2", Host.Text("CategoryNumber"));
            Assert.Equal("Classic Car Deluxe", Host.Text("Title"));
        }

        [Fact]
        public void UpgradeWithEnoughCreditsUpToALevelThenTooFew()
        {
            Prepare(s => s.Statistics.CurrentCredits = 29);
            Start("upgrades");
            // 29 credits against a 50 price: one part costs 5 (29 → 24) and the remaining cost
            // falls to 45.
            Assert.Equal("50", Host.Text("UpgradeCost"));
            Run("click Upgrade");
            // One part, one part's price
            Assert.Equal("24", Host.Text("Credits"));
            Assert.Equal("45", Host.Text("UpgradeCost"));
            Assert.Equal(1, Item(UpgradeItemType.Car, Classic).Parts);
            Assert.True(Find<UpgradeEffectsBehaviour>().AddedPartEffect.isPlaying);

            // Four more parts at 5 each leave 4 credits and complete level 2 (five parts). This
            // shows the armor, plays the unlock effect and writes the level to savegame.json.
            Run("click Upgrade", "click Upgrade", "click Upgrade", "click Upgrade");
            Assert.Equal("4", Host.Text("Credits"));
            Assert.Equal("Level 2/4", Host.Text("Level"));
            Assert.True(Find<UpgradeEffectsBehaviour>().UnlockEffect.isPlaying);
            Assert.Single(Host.Find("Armor"));
            Assert.Contains("\"Level\": 2", System.IO.File.ReadAllText(System.IO.Path.Combine(DataPath, "savegame.json")));

            // With 4 credits left the next part is refused; credits stay at 4, parts at 0 and the
            // level at 2.
            Run("wait 4", "click Upgrade", "wait 0.5");
            Assert.True(Shows("not enough"));
            Assert.Equal("4", Host.Text("Credits"));
            Assert.Equal(0, Item(UpgradeItemType.Car, Classic).Parts);
            Assert.Equal(2, Item(UpgradeItemType.Car, Classic).Level);
        }

        [Fact]
        public void ChosenCarDrivesInTheGame()
        {
            Prepare(s => s.GetItem(UpgradeItemType.Car, "SA_Veh_MuscleCar").Level = 1);
            // A level-1 muscle car can be chosen: two swipes left reach it, and Action opens the
            // game scene with it as the only active car.
            Start("upgrades", "swipe left", "swipe left", "click Action", "wait 1");
            Assert.Equal("game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal("SA_Veh_MuscleCar", Save.GetActiveItems(UpgradeItemType.Car).Single().Id);
            var car = Host.Find("SA_Veh_MuscleCar").Single().transform;
            float z = car.position.z;
            // After Start, Close and 4 s it has driven more than 20 m.
            Run("click Start", "click Close", "wait 4");
            Assert.True(car.position.z > z + 20f);
        }

        [Fact]
        public void CrateCountsDownThenOpensIntoParts()
        {
            Prepare(s => s.Crates.Add(new Crate(ChestSize.Small)));
            Start("upgrades", "key DownArrow");
            Assert.Equal("Small bag", Host.Text("Title"));
            // A new small crate counts down from 10 minutes; the pattern accepts 09:59 or 10:00,
            // depending on when the text was drawn.
            Assert.Matches("00<size=-15>h</size>(09<size=-15>m</size>59|10<size=-15>m</size>00)<size=-15>s</size>", Host.Text("Parts"));
            Assert.Empty(Host.Find("Action"));

            // Setting UnlockTime to now lets the crate open. Action hides the buttons, and 8 s
            // later they are back, with 3 parts added and the crate gone.
            Save.Crates[0].Set("UnlockTime", DateTime.Now);
            Run("wait 2");
            Assert.Contains("00<size=-15>m</size>00<size=-15>s", Host.Text("Parts"));
            Run("click Action");
            Assert.Empty(Host.Find("Buttons"));
            Run("wait 8");
            Assert.Empty(Save.Crates);
            Assert.Equal(3, Save.Items.Sum(i => i.Parts));
            Assert.NotEmpty(Host.Find("Buttons"));
        }

        [Fact]
        public void CrateWithNothingLeftToUnlockShowsTheError()
        {
            Prepare(s =>
            {
                // With every item at level 9 the crate has nothing to give, so opening it shows an
                // error and the crate stays.
                foreach (var i in s.Items) i.Level = 9;
                s.Crates.Add(new Crate(ChestSize.Small, true));
            });
            var output = Start("upgrades", "key DownArrow", "click Action", "wait 3");
            Assert.Contains("[Dialog] Error: No items remaining", output);
            Assert.Single(Save.Crates);
            Assert.NotEmpty(Host.Find("Buttons"));
        }

        [Fact]
        public void InstantUpgradeUnpaidThenPaid()
        {
            var output = Start("upgrades");
            // Without a purchase the instant upgrade shows an error and the level stays at 1;
            // "answer Ok" closes the dialog.
            Assert.Equal("Instant $0.99", Host.Text("InstantUpgradeText"));
            output += Run("click InstantUpgrade");
            Assert.Contains("[Dialog] Error", output);
            Assert.Equal(1, Item(UpgradeItemType.Car, Classic).Level);
            Run("answer Ok");

            // A simulated successful "instant_upgrade" purchase raises the car to level 2 and
            // leaves credits at 0.
            Billing.SimulatePurchaseSuccess("instant_upgrade");
            Assert.Equal(2, Item(UpgradeItemType.Car, Classic).Level);
            Assert.Equal(0, Save.Statistics.CurrentCredits);
            Assert.Equal("Level 2/4", Host.Text("Level"));
        }

        [Fact]
        public void CrateListCountsDownAndOpens()
        {
            Prepare(s => s.Crates.Add(new Crate(ChestSize.Small)));
            Start("crates");
            // While locked, the list shows hh:mm:ss, an almost empty bar and no Open button.
            Assert.Matches("00:(09:59|10:00)", Host.Text("CrateTime"));
            Assert.True(Find<CrateListItemController>().ProgressBar.fillAmount < 0.01f);
            Assert.Empty(Host.Find("Open"));
            Save.Crates[0].Set("UnlockTime", DateTime.Now);
            Run("wait 1");
            Assert.Equal("00:00:00", Host.Text("CrateTime"));
            Assert.Equal(1f, Find<CrateListItemController>().ProgressBar.fillAmount);
            // Opening prints one line per item starting with SA_, three for a small crate.
            Assert.Equal(3, Run("click Open").Split('\n').Count(l => l.StartsWith("SA_")));
            Assert.Contains("Chest: Small Contents: 3", Run("click SmallChest"));
        }

        [Fact]
        public void ItemPartsAndCostRules()
        {
            Start("upgrades");
            var controller = Find<UpgradeController>();
            var car = (UpgradeItemBase)controller.Category.CurrentItem;
            Assert.Equal(50, car.TotalPartCostTillNextLevel);
            Assert.Equal(0f, car.Progress.Status);

            // Upgrade(true, false) adds a paid part: the cost falls 50 → 45 and progress is 0.2,
            // one of five parts. Upgrade(false, false) reports NotEnoughCredits and adds nothing.
            Assert.Equal(ActionResult.PartAdded, car.Upgrade(true, false));
            Assert.Equal(45, car.TotalPartCostTillNextLevel);
            Assert.Equal(0.2f, car.Progress.Status, 3);
            Assert.Equal(ActionResult.NotEnoughCredits, car.Upgrade(false, false));
            Assert.Equal(1, car.UpgradeItem.Parts);

            // Upgrade(true, true) unlocks level 2 at once and resets parts to 0.
            Assert.Equal(ActionResult.Unlocked, car.Upgrade(true, true));
            Assert.Equal(2, car.UpgradeItem.Level);
            Assert.Equal(0, car.UpgradeItem.Parts);

            // With two categories, CategoryClick moves from cars to drivers; a driver has no
            // upgrade progress.
            controller.CategoryClick(false);
            var driver = controller.Category.CurrentItem;
            Assert.False(driver.IsUpgradeable);
            Assert.Null(driver.Progress);
        }

        [Fact]
        public void CategoryIndexRules()
        {
            Start("upgrades");
            var cars = Find<CarUpgradeCategory>();
            Assert.Equal(2, Find<UpgradeController>()._categories.Length);
            // Indices clamp instead of wrapping: ItemChange(true) on the first car stays at 1/8,
            // and nine steps the other way stop at 8/8.
            cars.ItemChange(true);
            Assert.Equal("1/8", cars.CurrentItemNumber);
            for (int i = 0; i < 9; i++) cars.ItemChange(false);
            Assert.Equal("8/8", cars.CurrentItemNumber);
            // FindItemIndex is zero-based, so the third car is 2, and an unknown id gives -1.
            Assert.Equal(2, cars.FindItemIndex("SA_Veh_MuscleCar"));
            Assert.Equal(-1, cars.FindItemIndex("nothing"));

            var controller = Find<UpgradeController>();
            controller.CategoryClick(true);
            Assert.Same(Find<DriverUpgradeCategory>(), controller.Category);
            // SetActiveItem switches back to the car category and shows that car;
            // SetCurrentItemActive then saves it as the only active car.
            controller.SetActiveItem("SA_Veh_MuscleCar");
            Assert.Equal("Muscle Car", controller.Category.CurrentItem.Title);
            controller.Category.SetCurrentItemActive();
            Assert.Equal("SA_Veh_MuscleCar", Save.GetActiveItems(UpgradeItemType.Car).Single().Id);
        }
    }
}
