/*
 * Gathers steering intents from arrow keys, UI buttons and mouse halves into a one-slot buffer
 * each frame; later sources overwrite earlier ones. At most once per OneInputPer seconds, the
 * buffered direction is published as CurrentDirection with IsDirty set. A consumer reads
 * CurrentDirection while IsDirty is set and then calls ResetDirtyFlag.
 */
using UnityEngine;



using Assets.Enum;
using UnityEngine.Serialization;
using Assets.Scripts.Enum;

public class CarInputBehavior : MonoBehaviour
{
	public struct MoveCommand
	{
		public Direction Dir;
	}

	private Direction _directionBuffer;
    public float OneInputPer = 0.25f;
    private float _halfScreenSize;
    private float _lastInput;
    private UiController _ui;
    private bool init =false;
    private float _originalInputFrequency;
    private float _nextCommandAllowed;

    public bool IsDirty { get; private set; }
    public Direction CurrentDirection { get; private set; }

    void Awake()
    {
        _originalInputFrequency = OneInputPer;
        // Captured once; a left click or touch left of this x steers left.
        _halfScreenSize = Screen.width / 2;
    }

    void Start()
    {
        _ui = UiController.Instance;
        if (_ui != null)
        {
            init = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            SetDirection(Direction.Left);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            SetDirection(Direction.Right);
        }
        // Without a UiController, Update returns here, before ConsumeCommands is reached.
        if (!init) return;

        if (UiController.Instance.IsButtonDown(ButtonEnum.Left))
        {
            SetDirection(Direction.Left);
        }
        if (UiController.Instance.IsButtonDown(ButtonEnum.Right))
        {
            SetDirection(Direction.Right);
        }

        if (Input.GetMouseButton(0))
        {
            var left = Input.mousePosition.x < _halfScreenSize;
            SetDirection(left ? Direction.Left : Direction.Right);
        }

        // With OneInputPer 0.25 there are at most four publishes per second; between them only the
        // last buffered direction survives.
        if (Time.time > _nextCommandAllowed)
        {
            _nextCommandAllowed = Time.time + OneInputPer;
            ConsumeCommands();
        }
    }

    public void ApplyPenalty(float p)
    {
    }

    /// <summary>
    /// Clears the published command so the same direction is not applied twice.
    /// </summary>
    public void ResetDirtyFlag()
    {
        IsDirty = false;
        CurrentDirection = Direction.None;
    }

    private void SetDirection(Direction direction)
    {
        _directionBuffer = direction;
    }

    private void ConsumeCommands()
    {
        // None means nothing is buffered; publishing clears the buffer so each set is published
        // once.
        if (_directionBuffer == Direction.None)
            return;

        IsDirty = true;
        CurrentDirection = _directionBuffer;
        _directionBuffer = Direction.None;
    }
}
