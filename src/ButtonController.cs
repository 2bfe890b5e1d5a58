/*
 * Holds handlers for menu and test buttons: some change the save game and reload the "game" scene,
 * some exercise chest config and notification code, and the menu pair switches the GameController
 * state machine into Menu and back around the main menu dialog.
 */
using Assets;
using Assets.Scripts;
using Assets.Scripts.Controllers;
using Assets.Scripts.Rewards;
using Assets._syriLor;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonController : MonoBehaviour {
    
    public void OnClickDownload() {
        // Opens a fixed store web address.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.SELMEREN.LastDriverZ");
    }


    public void TestCrateNotification() {
        var chestConfig = GameManager.Instance.ChestConfig.GetConfig(ChestSize.Small);
        Crate crate = new Crate(chestConfig.Size, false);
        Notifications.SetNotificationForCrate(crate, chestConfig);

    }

    public void TestRandomCrate() {
        Dictionary<string, int> chestSizes = new Dictionary<string, int>();
        // Draws a weighted random chest config a million times and logs how often each title came
        // up, so the counts show the effective weights.
        for (int i = 0; i < 1000000; i++) {
            var chestConfig = GameManager.Instance.ChestConfig.GetConfigByWeightedRandom();
            if (!chestSizes.ContainsKey(chestConfig.Title)) { chestSizes.Add(chestConfig.Title, 0); }
            chestSizes[chestConfig.Title]++;
        }
        foreach (var key in chestSizes.Keys) {
            Debug.Log(key + ": " + chestSizes[key]);
        }
    }

    public void OnClickBack() {

        LoadingController.Instance.Load("game", false, false, true);
    }

    public void OnClickAddCreds() {
        // Saves before leaving, so the added 500 credits survive the scene load.
        GameManager.Instance.SaveGame.Statistics.CurrentCredits += 500;
        SaveLoadManager.Save();
        OnClickBack();
    }

    public void OnClickUnlockAll() {
        foreach (var item in GameManager.Instance.SaveGame.Items) {
            // Only items at level 0 are raised to 1; higher levels are kept.
            if (item.Level == 0)
                item.Level = 1;
        }
        SaveLoadManager.Save();
        OnClickBack();
    }

    public void OnClickAddTestCredits() {
        GameManager.Instance.SaveGame.Statistics.CurrentCredits += 500;
        SaveLoadManager.Save();
        OnClickBack();
    }

    public void OnClickNative() {
        // Loads the scene by its build index, not by name.
        SceneManager.LoadScene(6);
    }

    public void PostButtonClickedEvent() {
        Events.Post(this, EventEnum.ButtonClicked, null);
    }

    public void OnClickMenu() {
        Events.Post(this, EventEnum.ButtonClicked, null);
        GameController gc = GameController.Instance;
        // The state change is skipped when no GameController exists, but the dialog is shown
        // either way.
        if (gc != null) {
            gc.Fsm.ChangeState(Assets.Enum.GameState.Menu);
        }
        DialogController.Instance.Show(DialogEnum.MainMenu, OnCloseMenu, null, false);
    }

    void OnCloseMenu(int result) {
        Events.Post(this, EventEnum.ButtonClicked, null);
        GameController gc = GameController.Instance;
        if (gc != null) {
            // The dialog's result is ignored; the state machine goes back to its LastState.
            gc.Fsm.ChangeState(gc.Fsm.LastState);
        }
    }
}
