/*
 * Hides a set of buttons by shifting them off their scene positions, then slides them back one
 * after another with an eased tween. Init records each button's position and builds the paused
 * show sequence; Show and Hide rely on the arrays and sequences it creates. _buttonsUp records
 * whether the show animation was started, so Hide only acts after a Show.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class UpgradeButtonsBehaviour : MonoBehaviour
{
    public Transform[] AnimateButtonComponents;
    public Vector3 AnimateButtonMoveOutOfSight = new Vector3(0f, 10f);
    public Ease Easing;
    public float Speed;
    public float Period;
    public float Amplitude;
    public float TimeBetweenButtons = 0.1f;
    public float DelayBeforeShowingButtons = 3f;

    private Vector3[] AnimateButtonTargets;
    private Tweener[] AnimateButtonTweens;
    private Sequence _showSequence, _hideSequence;
    private bool _buttonsUp;

    private void Start()
    {
        // Init runs 0.05 seconds after Start, so button positions are read then rather than at
        // Start.
        Invoke("Init", 0.05f);
    }

    private void Init()
    {
        AnimateButtonTargets = new Vector3[AnimateButtonComponents.Length];
        AnimateButtonTweens = new Tweener[AnimateButtonComponents.Length];
        for (var i = 0; i < AnimateButtonComponents.Length; i++)
        {
            // These recorded positions are where Show brings buttons back to and what Hide offsets
            // from.
            AnimateButtonTargets[i] = AnimateButtonComponents[i].transform.position;
            AnimateButtonComponents[i].transform.Translate(AnimateButtonMoveOutOfSight);
        }

        // Kept after it completes, so that the next Show can restart it.
        _showSequence = DOTween.Sequence().SetAutoKill(false);
        _hideSequence= DOTween.Sequence();
        // Each button starts TimeBetweenButtons after the previous one; with a 3 s delay and 0.1 s
        // gap, three buttons start at 3.0, 3.1 and 3.2 s.
        var p=DelayBeforeShowingButtons;
        for (var i=0;i<AnimateButtonComponents.Length;i++)
        {
            _showSequence.Insert(p, AnimateButtonComponents[i].transform.DOMove(AnimateButtonTargets[i], Speed).SetEase(Easing, Amplitude, Period));
            _hideSequence.Insert(0, AnimateButtonComponents[i].transform.DOMove(AnimateButtonTargets[i]+AnimateButtonMoveOutOfSight, 1));
            p += TimeBetweenButtons;
        }
        // Both sequences are paused so they don't play on their own once built.
        _showSequence.Pause();
        _hideSequence.Pause();
        Debug.Log("mySequence.Duration(): "+_showSequence.Duration());
    }

    public void Show()
    {
        // Hiding first snaps any shown buttons back out of sight, so the restarted sequence always
        // moves them from the hidden position.
        Hide();
        if (_buttonsUp) return;
        _buttonsUp = true;
        _showSequence.Restart(true);
    }

    public void Hide()
    {
        if (!_buttonsUp) return;
        _buttonsUp = false;
        // Pausing stops a show still in progress so it cannot move buttons after they are snapped
        // away.
        _showSequence.Pause();

        for (var i = 0; i < AnimateButtonComponents.Length; i++)
        {
            AnimateButtonComponents[i].transform.position = AnimateButtonTargets[i] + AnimateButtonMoveOutOfSight;
        }
    }
}
