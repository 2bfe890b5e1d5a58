// Scenes "shop", "settings", "credits" and "dice": what the editor's scene files would hold (objects, components and
// the field values the code reads); the menu dialog and the loading panel are the prefabs of scene "game".
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets._syriLor;
using Assets._syriLor.Text;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Ui = Player.GameScene.Ui;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>Camera, event system, the controllers the menu needs, and the canvas with the Menu button.</summary>
        static GameObject MenuBase(out ButtonController buttons)
        {
            var p = GameScene.Prefabs;
            MainCamera(new Vector3(0f, 1f, -10f));
            Obj("EventSystem").Add<EventSystem>();
            var c = Obj("Controllers");
            GameScene.BuildPrefabList(Obj("PrefabList", c), p);
            Obj("LoadingController", c).Add<LoadingController>();
            // Only the main menu dialog is registered in these scenes.
            Obj("DialogController", c).Add<DialogController>("Dialogs", new List<DialogBehaviour> { p.MainMenuDialog });
            buttons = Obj("ButtonController", c).Add<ButtonController>();
            var canvas = Obj("Canvas", null, "Canvas");
            canvas.Add<RectTransform>();
            canvas.Add<Canvas>();
            Ui.Button("Menu", canvas, buttons, "OnClickMenu");
            return canvas;
        }

        /// <summary>A text that shows a term's translation (I2 Localize).</summary>
        static TextMeshProUGUI Term(string name, GameObject parent, string term)
        {
            // The text starts empty, and Localize fills it from the term.
            var t = Ui.Tmp(name, parent, "");
            t.gameObject.Add<Localize>("Term", term);
            return t;
        }

        static Button Labeled(string name, GameObject parent, Object target, string method, string label)
        {
            var b = Ui.Button(name, parent, target, method);
            Ui.Tmp(name + "Label", b.gameObject, label);
            return b;
        }

        /// <summary>A legacy Dropdown whose caption (a UI Text) shows the chosen option.</summary>
        static Dropdown DropdownUi(string name, GameObject parent)
        {
            var go = Ui.Panel(name, parent);
            go.Add<Image>();
            var caption = Ui.Panel(name + "Caption", go).Add<Text>();
            return go.Add<Dropdown>("captionText", caption);
        }

        static void BuildShop()
        {
            ButtonController buttons;
            var canvas = MenuBase(out buttons);
            Term("Title", canvas, "Button/shop");
            Term("CreditPacks", canvas, "Label/credit packs");
            Labeled("AddCredits", canvas, buttons, "OnClickAddCreds", "+500");
            Labeled("UnlockAll", canvas, buttons, "OnClickUnlockAll", "Unlock all");
            Labeled("Back", canvas, buttons, "OnClickBack", "Back");
        }

        static void BuildSettings()
        {
            ButtonController buttons;
            var canvas = MenuBase(out buttons);
            canvas.Add<RegisterGlobalParameters>();
            Term("Title", canvas, "Button/settings");
            Term("LanguageLabel", canvas, "Label/language").gameObject.Add<LocalizeIcon>("Icon", "Language");
            // The first name goes to the object and to SetLanguage, and the second is the label
            // shown on the button.
            foreach (var l in new[] { new[] { "English", "English" }, new[] { "German", "Deutsch" }, new[] { "French", "Français" } })
            {
                // There is no target or method here: the click reaches ApplyLanguage through the
                // PersistentCall below.
                var b = Labeled(l[0], canvas, null, null, l[1]);
                b.gameObject.Add<PersistentCall>("Button", b, "Target", b.gameObject.Add<SetLanguage>("_Language", l[0]), "Method", "ApplyLanguage");
            }
            Term("SoundLabel", canvas, "Label/sound").gameObject.Add<LocalizeIcon>("Icon", "Sound");
            DropdownUi("SoundDropdown", canvas).gameObject.Add<LocalizeDropdown>("_Terms", new List<string> { "Label/music", "Label/sound", "Label/vibration" });
            DropdownUi("QualityDropdown", canvas).gameObject.Add<QualitySelectDropdown>();
            var quality = Ui.Button("QualityButton", canvas, null, null);
            var test = quality.gameObject.Add<Test2>("QualityButtonText", Ui.Panel("QualityButtonText", quality.gameObject).Add<Text>());
            quality.gameObject.Add<PersistentCall>("Button", quality, "Target", test, "Method", "SwitchQuality");
        }

        static void BuildCredits()
        {
            ButtonController buttons;
            var canvas = MenuBase(out buttons);
            Term("Title", canvas, "Label/about");
            // The bracketed parts are the exact strings listed in Tags.
            Ui.Tmp("AGameBy", canvas, "[Label/a game by] us\n[Label/special thanks]: the testers")
                .gameObject.Add<LocalizeReplaceTags>("Tags", new[] { "Label/a game by", "Label/special thanks" });
            Ui.Tmp("Version", canvas, "").gameObject.Add<VersionNumber>();
            Labeled("Download", canvas, buttons, "OnClickDownload", "Get it on Google Play");
            var demo = Ui.Tmp("DemoText", canvas, "Thanks for playing the demo.");
            // The typewriter starts disabled, so the demo text shows as set until something
            // enables it.
            demo.gameObject.Add<TypeWriterEffect>("LetterDelay", 0.03f).enabled = false;
            var endDemo = Labeled("EndDemo", canvas, null, null, "New game");
            // The EndDemo button has to exist before IntroText, which holds it, and is wired back
            // to IntroText only afterwards.
            var intro = demo.gameObject.Add<IntroText>("AddTextOnRelease", "Start a new game to drive again from the beginning.",
                "DemoOverText", "The demo is over.", "Panel", canvas, "EndDemoButton", endDemo);
            endDemo.gameObject.Add<PersistentCall>("Button", endDemo, "Target", intro, "Method", "EndDemo");
        }

        static void BuildDice()
        {
            var active = new Material("PrizeActive");
            var fade = new Material("PrizeFade");
            var camGo = MainCamera(new Vector3(0f, 6f, -8f), 30f);
            var cam = camGo.GetComponent<Camera>();
            Obj("EventSystem").Add<EventSystem>();

            // The dice waiting to be thrown: one shows at first
            var diceRoot = Obj("WaitingDice");
            var dice = Enumerable.Range(1, 3).Select(i =>
            {
                var d = Obj("Dice" + i, diceRoot);
                // (i - 2) * 1.5 puts the three dice at x -1.5, 0 and 1.5 around the root.
                d.transform.localPosition = new Vector3((i - 2) * 1.5f, 0.5f, 0f);
                var r = GameScene.MeshBox(d, Vector3.one);
                var b = d.Add<WaitingDiceBehavior>("RotationSpeed", 90f);
                // Only Dice1 starts visible and turning. Dice2 and Dice3 are built with both
                // renderer and behaviour off, so all three exist before the controller gets the
                // array.
                r.enabled = b.enabled = i == 1;
                return b;
            }).ToArray();
            var diceController = diceRoot.Add<WaitingDiceController>("WaitingDice", dice);

            // The prizes the dice can win, highlighted by the number of dice
            var targets = Enumerable.Range(1, 3).Select(i =>
            {
                var t = Obj("Prize" + i);
                // The three prizes stand at x -3, 0 and 3, placed 6 further along z than the dice.
                t.transform.position = new Vector3((i - 2) * 3f, 0f, 6f);
                // Every prize box starts with the fade material, and PrizeCamera gets the active
                // one as well.
                GameScene.MeshBox(Obj("Box", t), new Vector3(2f, 1f, 2f)).sharedMaterial = fade;
                return t;
            }).ToArray();
            var prizeCamera = Obj("PrizeCamera").Add<PrizeCamera>("Targets", targets, "FadeMaterial", fade, "ActiveMaterial", active);

            // The numbered prize list along +x
            var digits = Enumerable.Range(0, 10).Select(i =>
            {
                var d = Prefab("Digit" + i);
                GameScene.MeshBox(d, new Vector3(0.6f, 1f, 0.1f));
                return d;
            }).ToArray();
            var prizes = new[] { "Coins", "SmallBag", "MediumBag", "LargeCrate", "HugeCrate", "Car" }.Select(n =>
            {
                var prize = Prefab("Prize" + n);
                GameScene.MeshBox(prize, Vector3.one);
                return prize;
            }).ToArray();
            var listGo = Obj("PrizeList");
            listGo.transform.position = new Vector3(0f, 0f, 20f);
            var list = listGo.Add<PrizeListGenerator>("Numbers", digits, "Prizes", prizes, "DistanceBetweenPrizes", new Vector3(4f, 0f, 0f),
                "DistanceBetweenNumbers", new Vector3(0.7f, 0f, 0f), "DistanceBetweenNumberAndPrize", new Vector3(0f, 0f, 2f),
                "NumberRotation", new Vector3(0f, 180f, 0f), "Titles", new[] { "Nothing", "Coins", "Small bag", "Medium bag", "Large crate", "Huge crate", "Car" },
                "ActiveNumberMaterial", active, "InactiveNumberMaterial", fade);
            // Every change of the dice value reaches the prize camera first and then the prize
            // list.
            diceController.OnValueChanged.AddListener(prizeCamera.PlayTo);
            diceController.OnValueChanged.AddListener(list.SetActive);

            var start = Obj("PrizeListStart", listGo);
            start.transform.localPosition = new Vector3(0f, 5f, -6f);
            var end = Obj("PrizeListEnd", listGo);
            // Start and end are local to the list at z 20, so the camera runs from world (0, 5,
            // 14) to (20, 5, 14). The 20 units are five of the 4-unit prize gaps.
            end.transform.localPosition = new Vector3(20f, 5f, -6f);
            var prizeListCamera = Obj("PrizeListCamera").Add<PrizeListCamera>("StartPoint", start, "EndPoint", end, "Cam", cam, "Speed", 5f,
                "CamRotation", new Vector3(30f, 0f, 0f));

            // The camp's UI: CampController shows the parts marked for the camp
            var canvas = Obj("Canvas", null, "Canvas");
            canvas.Add<RectTransform>();
            // The dice scene has no HUD values, so the list is empty rather than null.
            var ui = canvas.Add<UiController>("Canvas", canvas.Add<Canvas>(), "FrequentUpdateElements", new FrequentUpdateTextElement[0]);
            var camp = Ui.Panel("CampPanel", canvas);
            // The camp panel is hidden on the start screen and shown in the camp overview.
            camp.Add<UiElementVisibility>("StartScreen", false, "CampOverview", true);
            Ui.Tmp("CampText", camp, "Roll the dice: more dice, better prizes.");
            Labeled("AddDice", camp, diceController, "AddDice", "+");
            Labeled("RemoveDice", camp, diceController, "RemoveDice", "-");
            Labeled("ShowPrizes", camp, prizeListCamera, "StartMoving", "Prizes");
            Labeled("StopPrizes", camp, prizeListCamera, "StopAndRestoreCamPos", "Back");
            // The 0.5 argument goes in through a runtime listener.
            Labeled("PrizeTarget", camp, null, null, "Middle").onClick.AddListener(() => prizeListCamera.SetTarget(0.5f));
            var throwing = Ui.Panel("ThrowPanel", canvas);
            // The throw panel shows while the dice start and while they are thrown, but not on the
            // start screen.
            throwing.Add<UiElementVisibility>("StartScreen", false, "DiceStart", true, "DiceThrowing", true);
            Ui.Tmp("ThrowText", throwing, "Throwing...");
            Obj("CampController").Add<CampController>("UiController", ui);
        }
    }
}
