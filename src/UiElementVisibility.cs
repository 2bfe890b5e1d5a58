/*
 * Shows or hides its GameObject depending on the game state, using one Inspector flag per state.
 * Bind subscribes to the state machine and applies the current state at once, and UiController can
 * also call SetVisibility directly. Elements marked FadeElement animate the alpha of all their
 * canvas renderers in Update. Their buttons and animators are turned on or off together with the
 * visibility.
 */
using Assets.Enum;
using MonsterLove.StateMachine;
using UnityEngine;
using UnityEngine.UI;

public class UiElementVisibility : MonoBehaviour, IGameStateDependent
{
    /// <summary>
    /// The start screen flag is the only one that defaults to visible.
    /// </summary>
    public bool StartScreen = true;

    public bool Driving;
    public bool Fighting;
    public bool GameOver;
    public bool CampOverview;
    public bool DiceStart;
    public bool DiceThrowing;
    public bool DiceWin;
    public bool Crashing;
    public bool Accelerating;
    public bool StoppedAtWarehouse;
    public bool Menu;
    /// <summary>
    /// When set, changes animate the alpha instead of toggling the object at once.
    /// </summary>
    public bool FadeElement;

    private bool _fading;
    /// <summary>
    /// Alpha change per second, so a full fade takes one second.
    /// </summary>
    private float _fadeSpeed = 1;
    private float _fadeTarget;
    private CanvasRenderer[] _renderers;
    
    void Start() {
    }

    public void Bind(StateMachine<GameState> GameFsm) {
        GameFsm.Changed += GameStateChanged;
        // Applying the current state right away sets visibility correctly even if no change
        // follows.
        GameStateChanged(GameFsm.State);
    }

    private void GameStateChanged(GameState obj) {
        SetVisibility(obj);
    }

    /// <summary>
    /// A state with no case here leaves visibility as it is.
    /// </summary>
    public void SetVisibility(GameState state) {        
        switch (state) {
            case GameState.Start:                                
                ChangeVisibility(StartScreen);
                break;
            case GameState.Accelerating:                
                ChangeVisibility(Accelerating);
                break;
            case GameState.Driving:                
                ChangeVisibility(Driving);
                break;
            case GameState.Crashing:                
                ChangeVisibility(Crashing);
                break;
            case GameState.Fighting:                
                ChangeVisibility(Fighting);
                break;
            case GameState.GameOver:                
                ChangeVisibility(GameOver);
                break;
            case GameState.Camp:                
                ChangeVisibility(CampOverview);
                break;
            case GameState.DiceStart:
                ChangeVisibility(DiceStart);
                break;
            case GameState.DiceThrowing:
                ChangeVisibility(DiceThrowing);
                break;
            case GameState.DiceWin:
                ChangeVisibility(DiceWin);
                break;            
            case GameState.StoppedAtWarehouse:
                ChangeVisibility(StoppedAtWarehouse);
                break;
            case GameState.Menu:
                ChangeVisibility(Menu);
                break;
        }
    }

    void Update() {
        // Update runs only while the object is active; a fade out keeps it active until the end.
        if (_fading) {
            foreach (var r in _renderers)
            {
                var start = r.GetAlpha();
                r.SetAlpha(Mathf.MoveTowards(start, _fadeTarget, Time.deltaTime * _fadeSpeed));
                // The check uses the alpha from before this frame's step, so the fade ends one
                // frame after the target is reached. All renderers start from the same alpha, so
                // they reach the target together.
                if (start == _fadeTarget)
                {
                    _fading = false;
                    if (_fadeTarget == 0)
                    {
                        // A finished fade out deactivates the object, making it hidden in the
                        // activeSelf sense used by ChangeVisibility.
                        gameObject.SetActive(false);
                    }
                }
            }
        }

    }

    private void ChangeVisibility(bool newValue)
    {

        // activeSelf stands for the current visibility, so with no change no fade is restarted;
        // a fade out still running is turned back.
        if (newValue == gameObject.activeSelf && !(_fading && _fadeTarget == 0))
        {
            return;
        }

        if (FadeElement)
        {
            if (newValue)
            {
                // The object must be active before fading in, or Update would not run.
                gameObject.SetActive(true);
            }

            Button button = gameObject.GetComponent<Button>();
            if (button != null)
            {
                // The button is disabled as soon as a fade out starts, so a fading element cannot
                // be clicked.
                button.enabled = newValue;
            }

            Animator anim = gameObject.GetComponent<Animator>();
            if (anim != null)
            {
                anim.enabled = newValue;
            }

            // Renderers are gathered again on each change, including inactive ones, so children
            // added since the last change are covered.
            _renderers = gameObject.GetComponentsInChildren<CanvasRenderer>(true);
            _fadeTarget = newValue ? 1 : 0;
            foreach (var r in _renderers)
            {
                // Fades always restart from the far end: 0 when showing, 1 when hiding. At speed 1
                // and 60 frames per second, alpha moves about 0.017 per frame.
                r.SetAlpha(newValue ? 0 : 1);
            }
            _fading = true;
        }
        else
        {
            // Without fading, the change is immediate and any running fade state is left
            // untouched.
            gameObject.SetActive(newValue);
        }
    }
}
