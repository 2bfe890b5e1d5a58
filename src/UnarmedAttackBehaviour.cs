/*
 * While enabled, this component tries to hit its current target on a timer. SetTarget moves the
 * death subscription to the new target's DamageBehavior, and that target's death clears the
 * target. Attack hits only within range and raises OnTargetKilledByMe when Hit reports a kill.
 */
using System;
using UnityEngine;
using Assets.Scripts.EventClasses;


public class UnarmedAttackBehaviour : MonoBehaviour
{
    public const bool _log = false;

    private GameObject _target;
    private Animator _animator;
    private DamageBehavior _targetDamageBehavior;

    public float AttackDamage = 1f;
    public float AttackSpeed = 1f;
    public float AttackRange = 1f;

    public DefaultEvent OnTargetKilledByMe = new DefaultEvent();

    private void Awake()
    {
        _animator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        StartAttacking();
    }

    void StartAttacking()
    {
        // AttackSpeed is both the first delay and the repeat interval in seconds, so 1.5 means a
        // try every 1.5 seconds; the method is called by name, so renaming Attack stops it.
        InvokeRepeating("Attack", AttackSpeed, AttackSpeed);
    }

    void StopAttacking()
    {
        CancelInvoke("Attack");
    }

    void OnDisable()
    {
        StopAttacking();
    }

    public void SetTarget(GameObject target)
    {
        if (_target == null || _target.Equals(null))
        {
            //we are not following any item at this time, do nothing
        }
        else if(_targetDamageBehavior != null)
        {
            // Unsubscribing stops the old target's death from clearing the new target.
            _targetDamageBehavior.OnDeath -= TargetDamage_OnDeath;
        }

        _target = target;

        if (target == null || target.Equals(null))
        {
            //Going to idle, do nothing
        }
        else
        {
            //now we follow the new desired item
            _targetDamageBehavior = target.GetComponent<DamageBehavior>();
            if (_targetDamageBehavior != null)
            {
                _targetDamageBehavior.OnDeath += TargetDamage_OnDeath;
            }
        }
    }

    void TargetDamage_OnDeath()
    {
        // The TargetSelectBehavior route, when present, is taken instead of clearing the target
        // here directly.
        TargetSelectBehavior targetSelect = GetComponent<TargetSelectBehavior>();
        if (targetSelect != null)
            targetSelect.SetTarget(null);
        else
            SetTarget(null);
    }

    public bool Attack()
    {
        if (_target == null)
            return false;
        float distance = Vector3.Distance(transform.position, _target.transform.position);
        // The range check uses full 3D distance, so with range 1, a target 1.2 away is neither
        // faced nor hit.
        if (distance > AttackRange)
            return false;
        Vector3 targetPos = _target.transform.position;
        // Levelling the height makes LookAt turn only around the vertical axis.
        targetPos.y = transform.position.y;
        transform.LookAt(targetPos);
        if (_targetDamageBehavior != null)
        {
            Vector3 hitVector = (_target.transform.position - transform.position);
            bool killed = _targetDamageBehavior.Hit(AttackDamage, hitVector, transform.position, null);
            if(killed)
            {
                OnTargetKilledByMe.Invoke();
            }
        }
        // True means the target was in reach, even when it has no DamageBehavior and took no
        // damage.
        return true;
    }

    public void OnDrawGizmos()
    {
    }
}
