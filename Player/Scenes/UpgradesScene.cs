// Scenes "upgrades" (the garage) and "crates" (the crate list): what the editor's scene files would hold.
using Assets;
using Assets._syriLor;
using Assets.Scripts.Test;
using Assets.Upgrades;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Ui = Player.GameScene.Ui;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>Camera, lights, event system, the controllers every screen has; returns the canvas.</summary>
        static GameObject Stage(out GameObject controllers, out Light sun)
        {
            // GameScene.Prefabs supplies every prefab handed to PrefabList and MessageController
            // below, so both scenes share the same assets.
            var p = GameScene.Prefabs;
            var sunGo = Obj("Directional Light");
            // Euler(50, -30, 0) tilts the light 50° downward and turns it 30° about the vertical
            // axis.
            sunGo.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
            sun = sunGo.Add<Light>();
            sun.type = LightType.Directional;
            // The camera starts 3 units up and 8 units back from the origin, and
            // CameraFollowAndLookAt gets 3 for both MoveSpeed and LookSpeed.
            var cam = MainCamera(new Vector3(0f, 3f, -8f));
            cam.Add<CameraFollowAndLookAt>("MoveSpeed", 3f, "LookSpeed", 3f);
            Obj("EventSystem").Add<EventSystem>();

            // Controllers is returned through the out parameter so BuildUpgrades and BuildCrates
            // can hang their own controllers under the same parent as PrefabList and
            // LoadingController.
            controllers = Obj("Controllers");
            Obj("PrefabList", controllers).Add<PrefabList>("CharWaitingDriver", p.CharWaitingDriver, "CratesBySize", p.CratesBySize,
                "LoadingPanel", p.LoadingPanel, "CharAttackDriver", p.CharAttackDriver, "TapCircleItem", p.TapCircleItem,
                "CarMaterial", p.CarMaterial, "CarTransparentMaterial", p.CarTransparentMaterial);
            Obj("LoadingController", controllers).Add<LoadingController>();

            var canvas = Obj("Canvas", null, "Canvas");
            canvas.Add<RectTransform>();
            canvas.Add<Canvas>();
            // Messages are configured to show at most 3 at once, each living 3 seconds, with 1
            // second between them.
            Ui.Panel("Messages", canvas).Add<MessageController>("MessagePrefab", p.Message, "MsgInterval", 1f, "MsgSpeed", 30f,
                "MaxMessages", 3, "MsgLifetime", 3f);
            return canvas;
        }

        /// <summary>
        /// The dialog object takes its name from the enum value, and its text child is named after
        /// the id plus "Text", e.g. "SwipeUpText".
        /// </summary>
        static DialogBehaviour Dialog(DialogEnum id, string text, string button)
        {
            var go = Prefab(id.ToString());
            go.Add<RectTransform>();
            go.Add<Image>();
            Ui.Tmp(id + "Text", go, text);
            // A null button label gives an empty array rather than null, so a dialog such as the
            // swipe hints gets no close button at all.
            var close = button == null ? new Button[0] : new[] { Ui.Button(button, go, null, null) };
            return go.Add<DialogBehaviour>("Dialog", id, "Result", 0, "CloseButtons", close);
        }

        static ParticleSystem Effect(string name, GameObject parent)
        {
            var ps = Obj(name, parent).Add<ParticleSystem>();
            // With playOnAwake off, the unlock and added-part effects stay idle when the scene
            // loads and play only when started.
            ps.playOnAwake = false;
            return ps;
        }

        static TextMeshProUGUI Label(Button button, string name, string text)
        {
            // Button labels are TMP texts parented to the button's GameObject, not to the button's
            // parent panel.
            return Ui.Tmp(name, button.gameObject, text);
        }

        static void BuildUpgrades()
        {
            GameObject controllers;
            Light sun;
            // Stage runs first, so the sun, camera, shared controllers and canvas already exist
            // before the garage-specific objects are added.
            var canvas = Stage(out controllers, out sun);
            var p = GameScene.Prefabs;
            // The sun is set to 1.2 here. UpgradesMenuButtonController later dims it to 0.3 and
            // the item spot from 2 down to 0.2 when the menu opens.
            sun.intensity = 1.2f;
            var itemLightGo = Obj("ItemLight");
            // The spot sits 6 units up and 3 back and is tilted 60° down, so it aims at the items
            // near the origin.
            itemLightGo.transform.position = new Vector3(0f, 6f, -3f);
            itemLightGo.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
            var itemLight = itemLightGo.Add<Light>();
            itemLight.type = LightType.Spot;
            itemLight.intensity = 2f;

            // The first three dialogs are built here, while the fourth is the shared
            // MainMenuDialog prefab.
            Obj("DialogController", controllers).Add<DialogController>("Dialogs", new System.Collections.Generic.List<DialogBehaviour>
            {
                Dialog(DialogEnum.FirstUpgrades, "Welcome to the garage: upgrade your cars and drivers and open your crates.", "Ok"),
                Dialog(DialogEnum.SwipeRight, "Swipe left or right to see the next item.", null),
                Dialog(DialogEnum.SwipeUp, "Swipe up or down to change the category.", null),
                p.MainMenuDialog,
            });
            var gestures = Obj("Gestures", controllers).Add<GestureBehaviour>();
            Obj("EffectController", controllers).Add<EffectController>("TireSmokePrefab", p.TireSmoke, "GravelTrailPrefab", p.GravelTrail,
                "DustTrailPrefab", p.DustTrail, "SmokeTrailPrefab", p.SmokeTrail);
            var effects = Obj("UpgradeEffects", controllers);
            // Both particle systems are children of UpgradeEffects and are passed by name to the
            // behaviour on that same object.
            effects.Add<UpgradeEffectsBehaviour>("UnlockEffect", Effect("UnlockEffect", effects), "AddedPartEffect", Effect("AddedPartEffect", effects));

            // The three categories: crates stand at world positions from the origin, so cars and drivers stand apart
            var cars = Obj("Cars");
            // Cars sit at z = 20 and drivers at z = -20, 40 units apart at x = -60, while crates
            // stay at the origin. ItemSpacer places cars 12 units apart along x, and DriverSpacer
            // places drivers 3 units apart.
            cars.transform.position = new Vector3(-60f, 0f, 20f);
            cars.Add<CarUpgradeCategory>("CameraLookDistance", new Vector3(0f, 1f, 0f), "CameraMoveDistance", new Vector3(-4f, 3f, -8f),
                "ItemSpacer", new Vector3(12f, 0f, 0f), "ItemRotation", new Vector3(0f, 150f, 0f), "LockedMaterial", new Material("Locked"));
            var drivers = Obj("Drivers");
            drivers.transform.position = new Vector3(-60f, 0f, -20f);
            drivers.Add<DriverUpgradeCategory>("CameraLookDistance", new Vector3(0f, 1f, 0f), "CameraMoveDistance", new Vector3(-1f, 1.5f, -4f),
                "DriverSpacer", new Vector3(3f, 0f, 0f), "DriverRotation", new Vector3(0f, 180f, 0f), "LockedMaterial", new Material("LockedDriver"));
            // UpgradeGameObject is added to the car and driver categories only, not to crates.
            cars.Add<UpgradeGameObject>();
            drivers.Add<UpgradeGameObject>();
            var crates = Obj("Crates");
            crates.Add<CrateUpgradeCategory>("CameraLookDistance", new Vector3(0f, 0.5f, 0f), "CameraMoveDistance", new Vector3(0f, 2f, -5f),
                "CrateSpacer", new Vector3(4f, 0f, 0f), "CrateRotation", new Vector3(0f, 200f, 0f));

            // The canvas: credits, the category, the item panel and its buttons
            var top = Ui.Panel("TopBar", canvas);
            // "{0}" is a format template with a single placeholder.
            var credits = Ui.Tmp("Credits", top, "{0}");
            var categoryText = Ui.Tmp("Category", top, "");
            var categoryNumber = Ui.Tmp("CategoryNumber", top, "");
            // Categories is passed in the order cars, drivers, crates, and Gestures is the
            // GestureBehaviour created above.
            var controller = Obj("UpgradeController", controllers).Add<UpgradeController>("CreditsText", credits, "CategoryText", categoryText,
                "CategoryNumber", categoryNumber, "DirectionalLight", sun, "Categories", new[] { cars, drivers, crates }, "Gestures", gestures);
            // AddCredits is created after the controller because the button needs that controller
            // as its target for OnAddCreditsClick.
            var addCredits = Ui.Button("AddCredits", top, controller, "OnAddCreditsClick");

            var panel = Ui.Panel("ItemPanel", canvas);
            var title = Ui.Tmp("Title", panel, "");
            var details = Ui.Tmp("Details", panel, "");
            // The level template has two placeholders, e.g. 3 and 5 give "Level 3/5".
            var level = Ui.Tmp("Level", panel, "Level {0}/{1}");
            var lockGo = Ui.Panel("LockPanel", panel);
            var progress = Ui.Panel("Progress", lockGo).Add<Image>();
            // A Filled image draws only the part set by its fillAmount, which lets it work as a
            // progress bar.
            progress.type = Image.Type.Filled;
            var unlock = Ui.Button("Unlock", lockGo, null, null);
            var lockPanel = lockGo.Add<LockPanelController>("Text", Ui.Tmp("Parts", lockGo, ""), "ProgressBar", progress,
                "BuyButtonText", Label(unlock, "UnlockText", "Unlock"), "UnlockButton", unlock.gameObject);

            var buttons = Ui.Panel("Buttons", canvas);
            // ActiveItemBehaviour must exist before the Upgrade and Action buttons, which target
            // it. Those buttons and their labels are then attached back to it through the chained
            // Set calls.
            var item = panel.Add<ActiveItemBehaviour>("Controller", controller, "TitleText", title, "DetailsText", details, "LevelText", level,
                "LockPanel", lockPanel, "CrateItemDelay", 1f);
            var upgrade = Ui.Button("Upgrade", buttons, item, "UpgradeButtonClick");
            var action = Ui.Button("Action", buttons, item, "ActionButtonClick");
            item.Set("UpgradeButton", upgrade.gameObject).Set("UpgradeButtonText", Label(upgrade, "UpgradeCost", "{0}"))
                .Set("ActionButton", action.gameObject).Set("ActionButtonText", Label(action, "ActionText", ""));

            var overlay = Ui.Panel("PurchaseOverlay", canvas);
            overlay.Add<Image>();
            // The purchase overlay starts inactive and is handed to InAppPurchaseController as
            // HideUiLayer.
            overlay.SetActive(false);
            var purchases = Obj("InAppPurchases", controllers).Add<InAppPurchaseController>("InstantBuyProductId", "instant_upgrade", "HideUiLayer", overlay);
            var instant = Ui.Button("InstantUpgrade", buttons, purchases, "InstantBuyClick");
            Label(instant, "InstantUpgradeText", "Instant {0}");
            // The button is assigned directly afterwards because it can only be built once
            // purchases exists as its click target.
            purchases.InstantUpgradeButton = instant;

            var menu = Ui.Button("Menu", canvas, null, null);
            var menuController = menu.gameObject.Add<UpgradesMenuButtonController>("GeneralLight", sun, "ItemLight", itemLight, "FadeSpeed", 0.5f,
                "GeneralIntensityLow", 0.3f, "ItemIntensityLow", 0.2f, "HideOnMenu", new[] { buttons, panel, top });
            // The menu button is created without a target because its controller lives on the
            // button's own object. PersistentCall then links the button to OnClickMenu.
            menu.gameObject.Add<PersistentCall>("Button", menu, "Target", menuController, "Method", "OnClickMenu");
            // The upgrade, action and instant buttons are moved 400 units down out of sight with
            // OutElastic easing, 0.1 s apart, after a 0.5 s delay.
            item.Buttons = buttons.Add<UpgradeButtonsBehaviour>("AnimateButtonComponents", new[] { upgrade.transform, action.transform, instant.transform },
                "AnimateButtonMoveOutOfSight", new Vector3(0f, -400f, 0f), "Easing", Ease.OutElastic, "Speed", 0.6f, "Period", 0.3f,
                "Amplitude", 1f, "TimeBetweenButtons", 0.1f, "DelayBeforeShowingButtons", 0.5f);

            // This wiring comes last because purchases and item are created after the controller.
            // The objects hidden while a chest opens include the sun's GameObject.
            controller.Set("InAppPurchases", purchases).Set("ActiveItemBehaviour", item)
                .Set("HideOnChestOpening", new[] { buttons, menu.gameObject, addCredits.gameObject, lockGo, sun.gameObject });
        }

        static void BuildCrates()
        {
            GameObject controllers;
            Light sun;
            var canvas = Stage(out controllers, out sun);

            // The row is a prefab template: its CrateListItemController becomes the ItemPrefab of
            // CrateListController.
            var row = Prefab("CrateListItem");
            row.Add<RectTransform>();
            row.Add<Image>();
            var bar = Ui.Panel("CrateProgress", row).Add<Image>();
            bar.type = Image.Type.Filled;
            var open = Ui.Button("Open", row, null, null);
            var img = Ui.Panel("CrateImage", row);
            img.Add<Align3dGuiBehavior2>("InitOnStart", false, "AdjustScreenPosition", new Vector3(0f, 0f, 6f));
            // The time template pads three values to two digits, e.g. 1, 5, 9 gives "01:05:09".
            // The scale and rotation arrays hold four entries each, one per index.
            var rowController = row.Add<CrateListItemController>("TimeDisplay", Ui.Tmp("CrateTime", row, "{0:00}:{1:00}:{2:00}"),
                "ContentsTextMesh", Ui.Tmp("CrateContents", row, ""), "ProgressBar", bar, "UnlockButton", open.gameObject,
                "LockIcon", Ui.Panel("LockIcon", row), "Img", img.transform,
                "ScaleByCrateSize", new[] { 0.6f, 0.8f, 1f, 1.2f }, "RotationByCrateSize", new[] { new Vector3(0f, 200f, 0f), new Vector3(0f, 200f, 0f), new Vector3(10f, 210f, 0f), new Vector3(10f, 210f, 0f) });
            row.Add<PersistentCall>("Button", open, "Target", rowController, "Method", "ClickOpen");
            // CrateSpacer steps 260 units down per row, so the list grows downward.
            Ui.Panel("CrateList", canvas).Add<CrateListController>("ItemPrefab", rowController, "CrateSpacer", new Vector3(0f, -260f, 0f));

            var dice = Obj("TestDiceGame", controllers).Add<TestDiceGame>();
            // This creates four buttons, e.g. "HugeChest", each calling the TestDiceGame method
            // built from the size name, e.g. CreateHugeChest.
            foreach (var size in new[] { "Small", "Medium", "Large", "Huge" })
                Ui.Button(size + "Chest", canvas, dice, "Create" + size + "Chest");
        }
    }
}
