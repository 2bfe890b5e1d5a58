using Assets.Scripts.EventClasses;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A circle on the canvas that stays over the world object Follow, with a text and a fill. A click
/// while it is tappable raises OnTapped with the followed object.
/// </summary>
public class TapCircleBehaviour : MonoBehaviour, IPointerClickHandler
{
    public GameObject Follow;
    /// <summary>
    /// Added to the followed object's position before it is projected to the screen.
    /// </summary>
    public Vector3 WorldOffset = new Vector3(0, 2, 0);
    public TMP_Text Text;
    public Image Fill;
    /// <summary>
    /// Dimmed while not tappable and pulsing while flashing.
    /// </summary>
    public Image Circle;
    public float FlashSpeed = 4f;
    public float UntappableAlpha = 0.4f;

    /// <summary>
    /// A property, so each copy made by Instantiate gets its own listeners.
    /// </summary>
    public GameObjectEvent OnTapped { get; private set; } = new GameObjectEvent();

    public bool IsTappable { get; private set; }
    public bool IsFlashing { get; private set; }

    void OnEnable()
    {
        UpdatePosition();
    }

    public void SetText(string text)
    {
        if (Text != null)
        {
            Text.text = text;
        }
    }

    public void SetFill(float amount)
    {
        if (Fill != null)
        {
            Fill.fillAmount = Mathf.Clamp01(amount);
        }
    }

    public void SetTappable(bool tappable)
    {
        IsTappable = tappable;
        SetCircleAlpha(tappable ? 1f : UntappableAlpha);
    }

    public void SetFlashing(bool flashing)
    {
        if (IsFlashing && !flashing)
        {
            SetCircleAlpha(IsTappable ? 1f : UntappableAlpha);
        }
        IsFlashing = flashing;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsTappable)
        {
            OnTapped.Invoke(Follow);
        }
    }

    void Update()
    {
        if (IsFlashing)
        {
            SetCircleAlpha(Mathf.PingPong(Time.time * FlashSpeed, 1f));
        }
    }

    void LateUpdate()
    {
        UpdatePosition();
    }

    private void UpdatePosition()
    {
        Camera cam = Camera.main;
        if (Follow == null || cam == null)
        {
            return;
        }
        Vector3 screen = cam.WorldToScreenPoint(Follow.transform.position + WorldOffset);
        screen.z = 0;
        transform.position = screen;
    }

    private void SetCircleAlpha(float alpha)
    {
        if (Circle != null)
        {
            Color c = Circle.color;
            c.a = alpha;
            Circle.color = c;
        }
    }
}
