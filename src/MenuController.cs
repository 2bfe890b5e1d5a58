/*
 * Drives a menu shared across scenes. Start styles each MenuButtonStyle against the active scene.
 * The navigation buttons load their scene through LoadingController, or close the dialog when that
 * scene is already the active one. The Game Services sign-in state sets the username, avatar and
 * login button label. It also switches two object lists, one shown only when signed in and one
 * only when signed out. Each button press posts ButtonClicked.
 */
using System;
using Assets;
using Assets._syriLor;
using Assets.Scripts.Rewards;
using Assets.Scripts.Misc;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class MenuController : MonoBehaviour
{
    public Sprite ActiveSprite;

    private int _settingsClicks = 0;

    /// <summary>
    /// Name of the scene active at Start; LoadScene compares targets against it.
    /// </summary>
    private string _currentScene;

    public TMPro.TextMeshProUGUI Username;
    public RawImage UserImage;
    public TMPro.TextMeshProUGUI LoginBtnText;

    public GameObject[] ShowOnlyForLoggedInUsers;

    public GameObject[] ShowOnlyForLoggedOutUsers;

    void Start()
    {      
        var currentScene = SceneManager.GetActiveScene();
        _currentScene = currentScene.name;
        // Each button receives the scene name and ActiveSprite and styles itself from them.
        MenuButtonStyle[] buttons = GetComponentsInChildren<MenuButtonStyle>();
        foreach (var menuButtonStyle in buttons)
        {
            menuButtonStyle.Apply(_currentScene, ActiveSprite);
        }

        RefreshUserDetails();
    }
    

    public void OnClickDrive()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        LoadScene("game");
    }

    public void OnClickUpgrades()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        LoadScene("upgrades");
    }

    public void OnClickShop()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        LoadScene("shop");
    }

    public void OnClickHighscores()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(string.Empty, eLeaderboardTimeScope.WEEK, (string _error) => { });
    }

    public void OnClickAchievements()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        NPBinding.GameServices.ShowAchievementsUI((string _error) => { });
    }

    public void OnClickSettings()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        LoadScene("settings");
    }
    
    public void OnClickAbout()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        LoadScene("credits");
    }

    public void OnClickReset()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        string[] _buttons = new string[] { "Ok", "Cancel" };

        NPBinding.UI.ShowAlertDialogWithMultipleButtons("Reset?", "Do you really want to reset all data and start a new game?", _buttons, (string _buttonPressed) => {

            // Only "Ok" proceeds; any other button leaves the save game untouched.
            if (_buttonPressed != "Ok")
            {
                return;
            }

            GameManager.Instance.ResetSaveGame();
            SaveLoadManager.Save();
            var currentScene = _currentScene;
            // Clearing the name makes LoadScene reload the current scene after the reset, instead
            // of treating it as the same scene and only closing the dialog.
            _currentScene = String.Empty;
            LoadScene(currentScene);

        });
    }

    /// <summary>
    /// Fires a confirm dialog to close the application
    /// </summary>
    public void OnClickQuit()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        // The localized labels are kept so the callback compares the pressed button with the same
        // strings that were shown.
        var positiveAction = ScriptLocalization.Button.ok;
        var negativeAction = ScriptLocalization.Button.cancel;
        string[] buttons = { positiveAction, negativeAction };

        NPBinding.UI.ShowAlertDialogWithMultipleButtons(ScriptLocalization.Label.confirm, ScriptLocalization.Text.do_you_want_to_quit, buttons, (string buttonPressed) =>
        {
            // The dialog's button press posts a second ButtonClicked after the one for opening it.
            Events.Post(this, EventEnum.ButtonClicked);

            // Check if dialog action button was selected
            if (buttonPressed == positiveAction)
            {
                Application.Quit();
            }
        });

    }
    
    public void OnClickClose()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        GetComponent<Assets._syriLor.DialogBehaviour>().Close();
    }


    private void LoadScene(string scene)
    {   
        if (_currentScene == scene)
        {
            // OnClickClose posts ButtonClicked itself, so a same-scene click posts the event
            // twice.
            OnClickClose();
        }
        else
        {
           LoadingController.Instance.Load(scene, false, false, true);
        }
    }

    /// <summary>
    /// Event method for basic login/logout button
    /// </summary>
    public void OnClickLoginLogout()
    {
        Events.Post(this, EventEnum.ButtonClicked);
        Debug.Log("LastDriverZ: OnClickLoginLogout");
        // Toggles the session: sign out when authenticated, otherwise authenticate; the labels
        // refresh after either outcome, success or not.
        if (NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // Call logout
            NPBinding.GameServices.LocalUser.SignOut((bool _success, string _error) => {
                RefreshUserDetails();
            });
        }
        else
        {
            // Call login
            NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
                RefreshUserDetails();
            });
        }
    }

    private void RefreshUserDetails()
    {
        // A TextMeshPro sprite tag placed before the localized login or logout label.
        string googleIcon = "<sprite=\"iconlist\" name=\"GooglePlay\">  ";

        // When game services are unavailable, only the signed-out objects are shown, and the name,
        // label and image stay as they were.
        if (!NPBinding.GameServices.IsAvailable())
        {
            SetGameObjectsStatus(false);
            return;
        }

        // Authentication status
        if (NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            Username.text = NPBinding.GameServices.LocalUser.Alias;
            string logout = googleIcon + ScriptLocalization.Button.logout;
            LoginBtnText.text = logout;
            SetGameObjectsStatus(true);
            // The avatar arrives asynchronously; OnUserImageLoaded shows UserImage only when no
            // error comes back.
            NPBinding.GameServices.LocalUser.GetImageAsync(OnUserImageLoaded);

        }
        else
        {
            string login = googleIcon + ScriptLocalization.Button.login;
            LoginBtnText.text = login;
            Username.text = string.Empty;             
            UserImage.gameObject.SetActive(false);    
            SetGameObjectsStatus(false);
        }
    }

    private void SetGameObjectsStatus(bool loggedIn)
    {
        foreach (GameObject go in ShowOnlyForLoggedInUsers)
        {
            go.SetActive(loggedIn);
        }

        foreach (GameObject go in ShowOnlyForLoggedOutUsers)
        {
            go.SetActive(!loggedIn);
        }
    }

    private void OnUserImageLoaded(Texture2D _texture, string _error)
    {
        // On an error the image keeps its previous texture and visibility.
        if (!string.IsNullOrEmpty(_error))
        {
            return;
        }

        // Use texture
        UserImage.texture = _texture;
        UserImage.gameObject.SetActive(true);
    }

}
