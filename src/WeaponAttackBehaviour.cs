/*
 * Runs the gun of one character: SetWeapon activates the child WeaponBehavior whose object name
 * matches an id and fills its magazine, Attack spends a bullet and hits the current DamageBehavior
 * target, and Reload refills the magazine after the weapon's reload time. Animator parameters are
 * set along the way, and Update keeps the character turned toward its target.
 */
using Assets.Config;
using Assets.Enum;
using Assets.Scripts;
using System;
using System.Linq;
using UnityEngine;
using Assets.Scripts.EventClasses;

public class WeaponAttackBehaviour : MonoBehaviour {
    public const bool _log = false;
    public AudioSource ReloadAudio;
    public Transform WeaponRange;
    WeaponBehavior[] _weapons;
    Animator _anim;
    WeaponBehavior _weaponBehavior;
    DamageBehavior _target;
    [TooltipAttribute("Has to be lower than Attack Rate!")]
    public float ShootDuration = 0.3F;

    public DefaultEvent OnTargetKilledByMe = new DefaultEvent();

    /// <summary>
    /// Weapon animation types that get the angled head and body pose in SetAnimationByWeaponType.
    /// </summary>
    WeaponAnimation[] _bodyOnAngleTypes = new WeaponAnimation[] { 
                                                    WeaponAnimation.Automatic, 
                                                    WeaponAnimation.Submachine, 
                                                    WeaponAnimation.Rifle, 
                                                    WeaponAnimation.Shotgun, 
                                                    WeaponAnimation.MiniGun 
                                                };

    public float AttackDamage {
        get { return _weaponBehavior.AttackDamage; }
    }
    public float AttackSpeed {
        get { return _weaponBehavior.AttackSpeed; }
    }
    public float AttackRange {
        // Gives 0 with no weapon, so callers can read a range before any weapon is set.
        get { return _weaponBehavior != null ? _weaponBehavior.AttackRange : 0; }
    }
    public int Bullets { get; private set; }
    public float ReloadSpeed {
        get { return _weaponBehavior.ReloadSpeed; }
    }
    public int BulletsTotal { get { return _weaponBehavior.Bullets; } }
    public int TargetCount { get; private set; }
    public WeaponAnimation WeaponType { get { return _weaponBehavior.WeaponType; } }
    public bool IsTargetInRange {
        get {
            if (_target == null)
                return false;
            float dist = Vector3.Distance(transform.position, _target.transform.position);
            // Inclusive and measured in 3D, height included.
            return dist <= AttackRange;
        }
    }
    public WeaponBehavior Weapon { get { return _weaponBehavior; } }

    void Awake() {
        _anim = GetComponentInChildren<Animator>();
        _weapons = GetComponentsInChildren<WeaponBehavior>(true);
        _weaponBehavior = null;
    }


    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame

    void Update() {
        if (_target != null) {
            Vector3 targetWp = _target.transform.position;
            // The target's height is replaced by our own, so the character only turns around the
            // vertical axis.
            targetWp.y = transform.position.y;
            transform.LookAt(targetWp);
        }
    }

    void OnDisable() {
    }
    void OnEnable() {
    }


    public void ShowWeaponRange(bool show) {
        WeaponRange.gameObject.SetActive(show);
    }

    public void SetTarget(DamageBehavior target) {
        _target = target;
    }

    public void SetWeapon(string id) {
        // An empty id clears the weapon without changing which weapon objects are active;
        // AttackRange then reads 0.
        if (id == string.Empty) {
            _weaponBehavior = null;
            return;
        }
        foreach (var weapon in _weapons) {
            bool activeWeapon = weapon.name == id;
            // Every weapon object is toggled, so only those named exactly id stay active.
            weapon.gameObject.SetActive(activeWeapon);
            if (activeWeapon) {
                _weaponBehavior = weapon;
                // Equipping always starts with a full magazine.
                Bullets = weapon.Bullets;
                SetAnimationByWeaponType(WeaponType);

            }
        }
    }

    public AttackResult Attack() {
        AttackResult result = new AttackResult();
        // An empty magazine returns a Reloading result without firing; otherwise a weapon and a
        // target must already be set.
        if (Bullets <= 0) {
            result.Result = AttackResultEnum.Reloading;
            return result;
        }
        Bullets--;
        _weaponBehavior.Fire();
        _anim.SetBool("Shoot_b", true);
        // StopShooting clears the shoot flag after ShootDuration seconds.
        Invoke("StopShooting", ShootDuration);
        EffectController ec = EffectController.Instance;
        ec.ShotLine(transform.position, _target.transform.position, 0.2F);
        Vector3 dir = _target.transform.position - transform.position;
        bool killed = _target.Hit(AttackDamage, dir, transform.position, _weaponBehavior);
        if (killed) {
            OnTargetKilledByMe.Invoke();
            result.Result = AttackResultEnum.Kill;
        } else {
            result.Result = AttackResultEnum.Hit;
            // Damage is only filled in on a hit that did not kill.
            result.Damage = AttackDamage;
        }
        return result;
    }

    public void OnDrawGizmos() {
    }

    void StopShooting() {
        _anim.SetBool("Shoot_b", false);
    }


    public bool IsEmpty { get { return Bullets <= 0; } }
    public bool IsReloading { get; private set; }

    public void Reload() {
        // Repeated taps during a reload are ignored.
        if (IsReloading) return;
        IsReloading = true;
        _anim.SetBool("Reload_b", true);
        // The sound starts at 80% of the reload time: with ReloadSpeed 2 it plays at 1.6 s, and
        // the magazine refills at 2 s.
        ReloadAudio.PlayDelayed(ReloadSpeed * 0.8F);
        Invoke("StopReloading", ReloadSpeed);
    }

    void StopReloading() {
        IsReloading = false;
        // The magazine is set back to the current weapon's full count, whatever was left before.
        Bullets = _weaponBehavior.Bullets;
        _anim.SetBool("Reload_b", false);
    }

    void SetAnimationByWeaponType(WeaponAnimation weaponType) {
        _anim.SetInteger("WeaponType_int", (int)weaponType);
        float bodyHor = 0;
        float headHor = 0;

        // Listed types get -0.4 and 0.5 on the two horizontal parameters; all other types get 0 on
        // both.
        if (_bodyOnAngleTypes.Contains(weaponType)) {
            bodyHor = -0.4F;
            headHor = 0.5F;
        }
        _anim.SetFloat("Head_Horizontal_f", bodyHor);
        _anim.SetFloat("Body_Horizontal_f", headHor);

    }
}
