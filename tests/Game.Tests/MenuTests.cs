/*
 * Works the menus and screens outside the run through the host's click, select and answer
 * commands: scene loading from the menu, login, confirmation dialogs, language and quality
 * settings, the shop's credits and the dice screen. Credits reads the live save object, and
 * EngineHost.Reset restarts the player so the facts can check what was really persisted. Texts are
 * asserted in the language that is active at that moment, which is why the German answers appear
 * after the German click.
 */
using System.Linq;
using Assets;
using I2.Loc;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : PlayerTest
    {
        static int Credits { get { return GameManager.Instance.SaveGame.Statistics.CurrentCredits; } }
        static string Scene { get { return SceneManager.GetActiveScene().name; } }

        [Fact]
        public void MenuLoadsScenesAndClosesOnTheOpenOnesButton()
        {
            Start("settings", "click Menu");
            var active = Find<MenuController>().ActiveSprite;
            // The active sprite marks the button of the scene now open, here Settings.
            Assert.Same(active, Host.Find("Settings")[0].GetComponent<Image>().sprite);
            Assert.NotSame(active, Host.Find("Shop")[0].GetComponent<Image>().sprite);
            Run("click Settings");
            // Clicking the open scene's own button only closes the menu, without loading anything.
            Assert.Empty(Host.Find("MainMenu(Clone)"));
            Run("click Menu", "click Shop", "wait 1");
            Assert.Equal("shop", Scene);
            Run("click Menu", "click Close");
            Assert.Empty(Host.Find("MainMenu(Clone)"));
        }

        [Fact]
        public void LoginSignsInAndOut()
        {
            Start("shop", "click Menu");
            Assert.Empty(Host.Find("Highscores"));
            Assert.Equal("Please sign in to see the highscores and achievements.", Host.Text("SignInPlease"));
            Run("click Login");
            Assert.Equal("Player", Host.Text("Username"));
            Assert.EndsWith("Logout", Host.Text("LoginText"));
            Assert.Single(Host.Find("UserImage"));
            Assert.Empty(Host.Find("SignInPlease"));
            Assert.Contains("[Achievements]", Run("click Achievements"));
            Run("click Login");
            Assert.EndsWith("Login", Host.Text("LoginText"));
            Assert.Empty(Host.Find("Achievements"));
            Assert.Empty(Host.Find("UserImage"));
        }

        [Fact]
        public void ResetAsksFirstAndQuitEndsThePlayer()
        {
            GameManager.Instance.SaveGame.Statistics.CurrentCredits = 300;
            SaveLoadManager.Save();
            // Cancel in the reset dialog keeps the 300 credits.
            Start("shop", "click Menu", "click Reset", "answer Cancel");
            Assert.Equal(300, Credits);
            Run("click Reset", "answer Ok", "wait 1");
            Assert.Equal("shop", Scene);
            Assert.Empty(Host.Find("MainMenu(Clone)"));
            // After the restart, credits are 0, which shows the reset was saved.
            EngineHost.Reset();
            Assert.Equal(0, Credits);

            // With German active, the dialog's cancel button is "Abbrechen", and cancelling leaves
            // the player running.
            Start("settings", "click German", "click Menu", "click Quit", "answer Abbrechen");
            Assert.False(Host.Quit);
            Run("click Quit", "answer Ok");
            Assert.True(Host.Quit);
        }

        [Fact]
        public void LanguageSwitchesTextsAndDropdownAndIgnoresUnknownOnes()
        {
            Start("settings", "click German");
            Assert.Equal("Einstellungen", Host.Text("Title"));
            Assert.Equal("Musik", Host.Text("SoundDropdownCaption"));
            Assert.Equal(new[] { "Musik", "Ton", "Vibration" }, Host.Find("SoundDropdown")[0].GetComponent<Dropdown>().options.Select(o => o.text));
            // French is not available, so German stays the current language.
            Run("click French", "click Menu");
            Assert.Equal("German", LocalizationManager.CurrentLanguage);
            Assert.EndsWith("Anmelden", Host.Text("LoginText"));
        }

        [Fact]
        public void QualityDropdownAndButtonSetTheLevel()
        {
            // Index 1 sets quality level 1, shown as "Low"; the button then steps it to 2, shown
            // as "Medium".
            Start("settings", "select QualityDropdown 1");
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal("Low", Host.Text("QualityDropdownCaption"));
            Run("click QualityButton");
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            Assert.Equal("Quality\nMedium", Host.Text("QualityButtonText"));
        }

        [Fact]
        public void AddCreditsIsSavedAndGoesBackToGame()
        {
            Start("shop", "click AddCredits", "wait 1");
            Assert.Equal("game", Scene);
            EngineHost.Reset();
            // The 500 credits survive the restart, so the purchase was saved.
            Assert.Equal(500, Credits);
        }

        [Fact]
        public void DiceStayWithinOneAndTheirCountAndHighlightThePrize()
        {
            // Removing a die at the lower bound leaves 1.
            Start("dice", "click RemoveDice");
            var dice = Find<WaitingDiceController>();
            Assert.Equal(1, dice.Dice);
            Assert.Single(Host.Find("CampPanel"));
            Assert.Empty(Host.Find("ThrowPanel"));
            Run("click AddDice", "click AddDice", "click AddDice");
            // Three more clicks from 1 give 3, not 4, so the count stops at 3.
            Assert.Equal(3, dice.Dice);
            Assert.All(dice.WaitingDice, d => Assert.True(d.enabled));
            var prizes = Find<PrizeCamera>();
            // With three dice, the third target and the Digit3 model get the active material,
            // while the first target is faded.
            Assert.Same(prizes.ActiveMaterial, prizes.Targets[2].GetComponentInChildren<MeshRenderer>().material);
            Assert.Same(prizes.FadeMaterial, prizes.Targets[0].GetComponentInChildren<MeshRenderer>().material);
            Assert.Single(Host.Find("PrizeCar(Clone)"));
            Assert.Same(prizes.ActiveMaterial, Host.Find("Digit3(Clone)")[0].GetComponent<MeshRenderer>().material);

            // The target button sends the prize camera half way from the list's start to its end, where it stays.
            Run("click PrizeTarget", "click ShowPrizes", "wait 4");
            Assert.Equal(new Vector3(10f, 5f, 14f), Find<PrizeListCamera>().Cam.transform.position);
        }

        [Fact]
        public void LocalizationRules()
        {
            Start("settings", "click German", "scene credits");
            Assert.Equal("ein Spiel von us\nBesonderer Dank: the testers", Host.Text("AGameBy"));
            // Setting the language directly updates the title at once, while AGameBy keeps its
            // German wording.
            LocalizationManager.CurrentLanguage = "English";
            Assert.Equal("About", Host.Text("Title"));
            Assert.StartsWith("ein Spiel von", Host.Text("AGameBy"));
            // Loading settings afresh shows the English label with its icon sprite tag.
            Run("scene settings");
            Assert.Equal("<sprite=\"iconlist\" name=\"Language\">  Language", Host.Text("LanguageLabel"));
        }
    }
}
