/*
 * Queues on-screen messages and releases at most one every MsgInterval seconds from Update. Each
 * released message becomes an instance of MessagePrefab that moves upward at MsgSpeed. A message
 * with a target object and HasTapCircle also spawns a pooled tap circle that follows the object
 * and carries the text. Taps on that circle are forwarded through OnTapped. Instance is set in
 * Awake for global access.
 */
using System.Collections.Generic;
using Assets.Scripts.EventClasses;
using Assets.Scripts.Misc;
using UnityEngine;
using UnityEngine.Events;

public class MessageController : MonoBehaviour
{
    public static MessageController Instance;
    public UiMessageBehaviour MessagePrefab;

    /// <summary>
    /// In seconds
    /// </summary>
    public float MsgInterval = 1;

    /// <summary>
    /// how many units per second the message is moved upward
    /// </summary>
    public float MsgSpeed = 30;

    /// <summary>
    /// limits how many messages ar on the screen
    /// if more are set, the list is used and the existing ones are updated..
    /// </summary>
    public int MaxMessages = 3;

    public float MsgLifetime = 3f;

    private float _nextMsgShowAllowed = 0;

    private readonly List<UiMessage> _msgList = new List<UiMessage>();

    public GameObjectEvent OnTapped = new GameObjectEvent();
    
    

    public void Clear()
    {
        _msgList.Clear();
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
        ShowMessages();
    }

    private void ShowMessages()
    {
        if (_nextMsgShowAllowed > Time.time)
        {
            return;
        }

        if (_msgList.Count == 0)
        {
            return;
        }

        // The interval counts from each shown message, e.g. with MsgInterval 1 and three queued,
        // they appear at t, t+1 and t+2.
        _nextMsgShowAllowed = Time.time + MsgInterval;

        UiMessage first = _msgList[0];

        var uiMsg = Instantiate(MessagePrefab);
        uiMsg.Movement = MsgSpeed;
        uiMsg.transform.SetParent(transform);
        uiMsg.transform.localScale = Vector3.one;
        uiMsg.Init(transform.position, first);

        if (first.Object != null && first.HasTapCircle)
        {   
            PrefabList pl = ServiceLocator.GetPrefabList();
            var go = Lean.LeanPool.Spawn(pl.TapCircleItem, Vector3.zero, Quaternion.identity);
            var tcb = go.GetComponent<TapCircleBehaviour>();
            tcb.Follow = first.Object;
            tcb.SetText(first.Text);
            tcb.SetTappable(true);


            tcb.OnTapped.AddListener(ItemTapped);
            go.transform.SetParent(FightSceneController.Instance.Canvas.transform);
            go.transform.localScale = Vector3.one;
            // The tap circle shows the text, so the floating message is blanked to avoid showing
            // it twice.
            uiMsg.Text = string.Empty;
        }
        // The oldest message leaves the queue only after it has been displayed.
        _msgList.RemoveAt(0);
    }
    private void ItemTapped(GameObject item)
    {
        OnTapped.Invoke(item);
    }

    public void Add(string text)
    {
        Add(new UiMessage
        {
            Text = text,
            Fade = true

        });
    }

    public void Add(string text, Color color)
    {
        Add(new UiMessage
        {
            Text = text,
            Fade = true,
            Color = color
        });
    }

    public void Add(string text, GameObject go)
    {
        Add(new UiMessage
        {
            Text = text,
            Fade = true,
            Object = go,
            Zoom = true
        });
    }

    public void Add(UiMessage msg)
    {
        // A full queue overwrites its last entry, e.g. MaxMessages 3 holding [a, b, c] becomes [a,
        // b, d] when d is added.
        if (_msgList.Count == MaxMessages)
        {
            _msgList[MaxMessages - 1] = msg;
        }
        else
        {
            _msgList.Add(msg);
        }
    }
}
