/*
 * Central UI hub. It is reachable through a static instance and turns button clicks into a global
 * event plus the OnButtonClicked callback. It tracks which buttons are held down. It buffers
 * frequently changing values, which are redrawn every half second. It also applies per-state
 * visibility to all visibility components under the canvas.
 */
using Assets;
using Assets.Scripts.Enum;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class UiController : MonoBehaviour
{

    public Canvas Canvas;

    private UiElementVisibility[] _uiElementVisibilities;

    /// <summary>
    /// Set in Awake; if several controllers exist, the last one to wake wins.
    /// </summary>
    public static UiController Instance;

    public event ButtonClicked OnButtonClicked;

    /// <summary>
    /// Indexed by ButtonEnum value, so enum values must run from 0 to count minus 1.
    /// </summary>
    private bool[] _buttonDownStatus;

    private int _prevCreds;

    public delegate void ButtonClicked(ButtonEnum btn);

    void Awake()
    {
        Instance = this;
        int buttonCount = Enum.GetNames(typeof (ButtonEnum)).Length;
        _buttonDownStatus = new bool[buttonCount];

        // The lookup table is built in Awake so SetValue works for callers that run in Start.
        InitFrequentUpdateElements();
    }

    void Start() {
        // Starts redrawing at once, then every 0.5 s, so SetValue changes appear within half a
        // second.
        InvokeRepeating("UpdateValues", 0, .5f);
    }

    public void Bind(MonsterLove.StateMachine.StateMachine<Assets.Enum.GameState> GameFsm) {
        GameFsm.Changed += GameStateChanged;
    }

    private void GameStateChanged(Assets.Enum.GameState state) {
    }

    public void SetUiComponentVisibility(Assets.Enum.GameState state) {        
        // Passing true includes inactive children, so hidden elements can be shown again; the list
        // is refreshed on each call.
        _uiElementVisibilities = Canvas.GetComponentsInChildren<UiElementVisibility>(true);
        foreach (var v in _uiElementVisibilities) v.SetVisibility(state);
    }

    public void ClickMenu() {
        RegisterClick(ButtonEnum.Menu);
    }

    public void ClickUpgrades() {
        RegisterClick(ButtonEnum.Upgrades);
    }

    public void ClickResume() {
        RegisterClick(ButtonEnum.Resume);
    }

    public void ClickReset() {
        RegisterClick(ButtonEnum.Reset);
    }

    public void ClickVideo() {
        RegisterClick(ButtonEnum.Video);
    }

    public void ClickPause() {
        RegisterClick(ButtonEnum.Pause);
    }

    public void ClickStart() {
        // Start is the only click that posts StartClicked, before the general ButtonClicked event.
        Events.Post(this, EventEnum.StartClicked);
        RegisterClick(ButtonEnum.Start);
    }

    public void ClickHome()
    {
        RegisterClick(ButtonEnum.Home);
    }

    public void ClickDrive()
    {
        RegisterClick(ButtonEnum.Drive);
    }

    public void ClickShop()
    {
        RegisterClick(ButtonEnum.Shop);
    }

    public void ClickSettings()
    {
        RegisterClick(ButtonEnum.Settings);
    }

    public void ClickDiceThrow()
    {
        RegisterClick(ButtonEnum.DiceThrow);
    }
    public void ClickCrates()
    {
        RegisterClick(ButtonEnum.Crates);
    }

    public void ClickDice() {
        RegisterClick(ButtonEnum.Dice);
    }

    public void ClickLeft()
    {
        RegisterClick(ButtonEnum.Left);
    }

    public void ClickRight()
    {
        RegisterClick(ButtonEnum.Right);
    }

    public void ClickAddCredits()
    {
        RegisterClick(ButtonEnum.AddCredits);
    }

    public void ClickBack()
    {
        RegisterClick(ButtonEnum.Back);
    }

    public void ClickLeaderboard()
    {
        RegisterClick(ButtonEnum.Leaderboard);
    }

    public void ClickAchievements()
    {
        RegisterClick(ButtonEnum.Achievements);
    }

    public void ClickCredits()
    {
        RegisterClick(ButtonEnum.Credits);
    }

    public bool IsButtonDown(ButtonEnum btn) {
        // Reflects the latest down or up event; a button never pressed reads false.
        return _buttonDownStatus[(int)btn];
    }

    public void RegisterClick(ButtonEnum btn) {
        // The global event is posted even when no OnButtonClicked handler is attached.
        Events.Post(this, EventEnum.ButtonClicked);

        if (OnButtonClicked != null) {
            OnButtonClicked(btn);
        }
    }

    public void RegisterDown(ButtonEnum btn) {
        // A pointer that goes down and leaves without an up event keeps the button marked down.
        _buttonDownStatus[(int) btn] = true;
    }

    public void RegisterUp(ButtonEnum btn) {
        _buttonDownStatus[(int) btn] = false;
    }

    public FrequentUpdateTextElement[] FrequentUpdateElements;

    private FrequentUpdateTextElement[] _updateElementsByIndex;

    private void InitFrequentUpdateElements()
    {
        // Slots are filled by ValueType, so each type must be below the element count. A duplicate
        // type overwrites the earlier element: types 0, 2 and 1 fill slots 0, 1 and 2.
        _updateElementsByIndex = new FrequentUpdateTextElement[FrequentUpdateElements.Length];
        foreach (var frequentUpdateTextElement in FrequentUpdateElements)
        {
            _updateElementsByIndex[(int)frequentUpdateTextElement.ValueType] = frequentUpdateTextElement;
        }
    }

    private void UpdateValues()
    {
        foreach (var el in _updateElementsByIndex)
        {
            // Each element redraws only if its value changed since its last update.
            el.Update();
        }
    }

    public void SetValue(UiValueType valueType, string value)
    {
        // Only stores the value; it is shown at the next UpdateValues tick.
        _updateElementsByIndex[(int)valueType].Value = value;
    }
}
