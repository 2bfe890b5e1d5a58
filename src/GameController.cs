/*
 * Owns the game's state machine, starting in the Start state. In Awake it binds every
 * IGameStateDependent found under BindRootObjects, inactive children included, so these objects
 * follow state changes from the outset. Pressing Start while in the Start state opens the
 * first-play dialog, and closing it moves to Accelerating. Entering FinishedAtWarehouse goes
 * straight back to Accelerating, so the car drives on after a won fight.
 */
using Assets;
using Assets.Scripts;
using Assets.Scripts.EventClasses;
using Assets.Scripts.Fight;

using UnityEngine;
using System;
using Assets._SYRILOR;
using Assets._syriLor;
using UnityEngine.Analytics;
using Assets.Enum;
using MonsterLove.StateMachine;

public class GameController : MonoBehaviour
{

    private StateMachine<GameState> _fsm;

    public IntEvent LanesChanged = new IntEvent();

    public static GameController Instance;
    public GameObject[] BindRootObjects;
    public OrientationChangeBehaviour OrientationChange;

    public StateMachine<GameState> Fsm {
        get {
            return _fsm;
        }
    }

    public void OnAddCreditsClick() {
        // Opens the shop scene through the loading controller.
        LoadingController.Instance.Load("shop", false, false, true);
    }

    void Awake()
    {
        Instance = this;

        // Created in Awake so the machine exists before any Start method subscribes or reads Fsm.
        _fsm = StateMachine<GameState>.Initialize(this, GameState.Start);
        _fsm.Changed += _fsm_Changed;

        foreach (var rootObject in BindRootObjects) {
            // Passing true includes inactive children, so disabled components are bound too.
            var gsds = rootObject.GetComponentsInChildren<IGameStateDependent>(true);
            foreach (var gsd in gsds) {
                gsd.Bind(_fsm);
            }
        }
    }

    void _fsm_Changed(GameState obj)
    {
    }

    

    // Use this for initialization
    void Start()
    {
        UiController.Instance.OnButtonClicked += UI_OnButtonClicked;
    }

    void UI_OnButtonClicked(Assets.Scripts.Enum.ButtonEnum btn)
    {
        // The first-play dialog opens only in the Start state; closing it starts the car
        // accelerating.
        if (btn == Assets.Scripts.Enum.ButtonEnum.Start && _fsm.State==GameState.Start)
        {
            DialogController.Instance.Show(DialogEnum.FirstPlay, StartGame);
        }
    }

    private void StartGame(int dialogResult)
    {
        // The dialog result is ignored; any close of the dialog starts driving.
        _fsm.ChangeState(GameState.Accelerating);
    }

    void Driving_Enter()
    {
    }

    void BrakingAtWarehouse_Enter()
    {

    }

    void BrakingAtWarehouse_Exit()
    {

    }

    void Fighting_Exit()
    {
    }

    void FinishedAtWarehouse_Enter()
    {
        // The state machine calls this on entering FinishedAtWarehouse, by its naming convention,
        // and it moves on at once so the run continues.
        Fsm.ChangeState(GameState.Accelerating);
    }

    void FinishedAtWarehouse_Exit()
    {
    }
}
