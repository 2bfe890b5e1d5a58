/*
 * Floating UI message that drifts upward, fades out and destroys itself. It can carry a linked 3D
 * object that it keeps aligned and destroys along with itself. Init must be called before anything
 * moves, and it can also schedule destruction after the message's lifetime. Set3dObject attaches
 * the aligner, and each frame the fade progress is passed to it as a zoom value.
 */
using Assets.Scripts.Misc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UiMessageBehaviour : MonoBehaviour
{
    public float Movement;
    public float FadeSpeed = 1;
    public float FadeDelay = 1;

    private TextMeshProUGUI _text;
    private CanvasRenderer _renderer;
    private bool _fading;
    /// <summary>
    /// Never assigned, so the target stays 0: messages always fade toward invisible.
    /// </summary>
    private float _fadeTarget;
    /// <summary>
    /// Starts at 1, fully shown, and counts down toward the target.
    /// </summary>
    private float _fadeStatus = 1;
    private RectTransform _rect;
    private bool _init;
    private bool _has3dObject;
    private Align3dGuiBehavior _align3dobject;
    private UiMessage _msg;
    private float _fadeStartTime;

    void Awake()
    {
        _renderer = GetComponent<CanvasRenderer>();
        _rect = GetComponent<RectTransform>();
        _text = GetComponent<TextMeshProUGUI>();
    }

    public string Text
    {
        get { return _text.text; }
        set { _text.text = value; }
    }

    private void OnDisable() {
        // Disabling the message also removes its 3D object, so the object cannot outlive the text.
        if (_has3dObject) {
            Destroy(_align3dobject.gameObject);
        }
    }

    public void Init(Vector3 pos, UiMessage msg) {
        _msg = msg;
        transform.position = pos;
        _text.text = msg.Text;
        // The visible fade may start FadeDelay seconds after Init.
        _fadeStartTime = Time.time + FadeDelay;

        if (msg.Lifetime > 0)
        {
            // With a positive lifetime the message is destroyed after that time even if fading is
            // unfinished; zero or less leaves removal to the fade.
            Invoke("DelayedDestroy", msg.Lifetime);
        }
        _init = true;
    }

    private void DelayedDestroy()
    {
        Destroy(gameObject);
    }

    public void Set3dObject(Align3dGuiBehavior aligner) {
        _align3dobject = aligner;
        _has3dObject = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_init) {
            return;
        }

        var anchoredPosition = _rect.anchoredPosition;
        // Drifts upward by Movement units per second.
        anchoredPosition.y += Time.deltaTime * Movement;
        _rect.anchoredPosition = anchoredPosition;

        if (_msg.Fade && _fadeStartTime < Time.time)
        {
            // The visible fade continues from the renderer's current alpha.
            _fadeStatus = Mathf.MoveTowards(_renderer.GetAlpha(), _fadeTarget, Time.deltaTime * FadeSpeed);
            _renderer.SetAlpha(_fadeStatus);
        }
        else {
            // Without a visible fade, the status still counts down at the same speed. With
            // FadeSpeed 1 it goes from 1 to 0 in one second, and this happens during the delay
            // too.
            _fadeStatus = Mathf.MoveTowards(_fadeStatus, _fadeTarget, Time.deltaTime * FadeSpeed);
        }

        if (_has3dObject) {
            // With Zoom, the fade status doubles as the aligner's zoom value, so the 3D object
            // moves away once the status falls below 0.33; otherwise 1 keeps its depth fixed.
            _align3dobject.Update3dPosition(transform.position, _msg.Zoom ? _fadeStatus : 1);
        }

        // Reaching the target removes the message, whether or not a visible fade happened.
        if (_fadeStatus == _fadeTarget) {
            Destroy(gameObject);
            if (_has3dObject) {
                Destroy(_align3dobject.gameObject);
            }
        }
    }
}
