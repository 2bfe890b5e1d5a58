/*
 * Drives one zombie that walks toward a driver with AIPath and attacks it through
 * UnarmedAttackBehaviour. On enable it records where the car is and how far away it is. Every
 * frame it scales its path speed by the share of that distance that remains, so it slows as it
 * nears that spot, and the animation speed follows the path speed. It also spawns a pooled tap
 * circle on the fight canvas that shows its health icons and asks FightSceneController to shoot it
 * when tapped. Once its target is killed, it stops moving and attacking and switches to eating.
 */
using System;
using Assets.Scripts.Enum;
using Lean;
using Pathfinding;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(UnarmedAttackBehaviour))]
[RequireComponent(typeof(AIPath))]
public class AttackZombieController : MonoBehaviour
{


    private AIPath _ai;
    private UnarmedAttackBehaviour _attackBehavior;
    private Animator _anim;
    private DamageBehavior _damageBehaviour;

    private TapCircleBehaviour _tapCircle;
    /// <summary>
    /// This distance to the car, measured on enable, is the denominator for CarDistanceNormal.
    /// </summary>
    private float _carDistanceStart;

    public string SpeedName { get; private set; }

    private float _speed;

    /// <summary>
    /// This is a snapshot taken on enable and does not follow the car afterwards.
    /// </summary>
    private Vector3 _carPosition;

    public float Health { get { return _damageBehaviour.Health; } }
    public bool IsDead { get { return _damageBehaviour.IsDead; } }

    public float CarDistance
    {
        get { return Vector3.Distance(transform.position, _carPosition); }
    }

    public float CarDistanceNormal
    {
        get
        {
            // For example, a start distance of 20 and a current distance of 5 give 0.25. Anything
            // farther than the start clamps to 1, and a start distance of 0 always gives 0.
            return Mathf.InverseLerp(0f, _carDistanceStart, CarDistance);
        }
    }

    // Use this for initialization
    void Awake ()
	{
	    _damageBehaviour = GetComponent<DamageBehavior>();
        _ai = GetComponent<AIPath>();
        _attackBehavior = GetComponent<UnarmedAttackBehaviour>();
        _anim = GetComponentInChildren<Animator>();

        _attackBehavior.OnTargetKilledByMe.AddListener(OnKilledTarget);
	}

    // Update is called once per frame
    void Update()
    {
        AdjustSpeed();
    }

    private void OnEnable()
    {
        // Without a car, the origin stands in as the car position.
        _carPosition = FightSceneController.Instance.Car != null ? FightSceneController.Instance.Car.transform.position : Vector3.zero;
        _carDistanceStart = CarDistance;

        // Each enable spawns a new circle, and OnDisable returns it to LeanPool.
        SetTapCircleActive(true);
    }

    private void OnDisable()
    {
        SetTapCircleActive(false);
    }

    void Start()
    {
        
    }

    void AdjustSpeed()
    {
        // With _speed 4 at half the start distance, the path speed is 2 and the animator speed is
        // 0.3 + 0.2 = 0.5. _speed stays 0 until SetProps runs.
        _ai.speed = _speed * CarDistanceNormal;
        _anim.speed = .3f + _ai.speed / 10f;
    }


    public void SetTappable(bool t)
    {
        if (_tapCircle != null)
        {
            _tapCircle.SetTappable(t);
        }
    }

    /// <summary>
    /// Health and speed are drawn uniformly from their min-max ranges. The new speed is applied at
    /// once and the icons are refreshed.
    /// </summary>
    internal void SetProps(Vector2 zombieSpeedMinMax, Vector2 zombieHealthMinMax)
    {
        _damageBehaviour.SetMaxHealth(Random.Range(zombieHealthMinMax.x, zombieHealthMinMax.y));
        _speed = Random.Range(zombieSpeedMinMax.x, zombieSpeedMinMax.y);

        AdjustSpeed();

        UpdateHealth();
    }

    /// <summary>
    /// The inactive branch expects a circle left by an earlier activation.
    /// </summary>
    private void SetTapCircleActive(bool active)
    {
        if (active)
        {
            var prefabs = Assets.Scripts.Misc.ServiceLocator.GetPrefabList();
            var go = LeanPool.Spawn(prefabs.TapCircleZombie, Vector3.zero, Quaternion.identity);
            _tapCircle = go.GetComponent<TapCircleBehaviour>();
            _tapCircle.OnTapped.AddListener(OnTapped);
            _tapCircle.Follow = gameObject;

            go.transform.SetParent(FightSceneController.Instance.Canvas.transform);
            // SetParent keeps the world scale by default, so the local scale is reset to take on
            // the canvas scale.
            go.transform.localScale = Vector3.one;

            UpdateHealth();

        }
        else
        {
            _tapCircle.OnTapped.RemoveListener(OnTapped);
            LeanPool.Despawn(_tapCircle.gameObject, 0f);
            _tapCircle = null;
        }
    }

    private void OnTapped(GameObject item)
    {
        FightSceneController.Instance.Shoot(this);
        // Shoot may have changed health, so the icons are redrawn afterwards.
        UpdateHealth();
    }

    private void UpdateHealth()
    {
        if (_tapCircle != null)
        {
            _tapCircle.SetText(_damageBehaviour.GetIcons());
        }
    }

    public void SetTarget(AttackDriverController newTarget)
    {
        _attackBehavior.SetTarget(newTarget != null ? newTarget.gameObject : null);
        _ai.target = newTarget != null ? newTarget.transform : null;
    }

    /// <summary>
    /// Null entries are skipped. If no entry remains, SetTarget(null) clears both the attack target
    /// and the path target.
    /// </summary>
    public void SetTargetByDistance(AttackDriverController[] availableTargets)
    {
        AttackDriverController closest = null;
        var dist = float.PositiveInfinity;

        foreach (var t in availableTargets)
        {
            if (t == null)
            {
                continue;
            }
            float d = Vector3.Distance(transform.position, t.transform.position);
            if (d < dist)
            {
                dist = d;
                closest = t;
            }
        }

        SetTarget(closest);
    }

    private void OnKilledTarget()
    {
        _attackBehavior.enabled = false;
        _ai.enabled = false;
        // Eating starts one second after movement and attacking stop, through a name-based Invoke.
        Invoke("StartEating", 1f);
    }

    private void StartEating()
    {
        _anim.SetBool("IsEating", true);

    }
}
