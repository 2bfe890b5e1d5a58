/*
 * Ties a fighting driver's components together: WeaponAttackBehaviour fires and reloads,
 * TargetSelectBehavior picks the nearest target, DamageBehavior reports death, and a tap circle on
 * the fight canvas shows ammo and triggers a reload when tapped. Awake wires the components,
 * OnEnable creates the tap circle, and Start equips StartWeapon, which writes to that circle.
 * Update pushes the ammo state into the circle each frame.
 */
using Assets;
using Assets.Scripts;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Scripts.EventClasses;
using Assets.Config;
using Assets.Scripts.Misc;

/// <summary>
/// Attack Driver: Angreifer, 
/// </summary>
[RequireComponent(typeof(WeaponAttackBehaviour))]
[RequireComponent(typeof(TargetSelectBehavior))]
public class AttackDriverController : MonoBehaviour, IInfoText {

    public LineRenderer TargetLine;
    WeaponAttackBehaviour _attackBehavior;
    TargetSelectBehavior _targetSelectBehavior;
    RepairBehavior _repairBehavior;
    public string StartWeapon;
    public Vector3 TargetLineYAdjustment;
    TapCircleBehaviour _tapCircle;
    bool _showTargetLine;
    Transform _target;
    DamageBehavior _damageBehaviour;
    public Vector3Event OnDeath = new Vector3Event();
    AttackZombieController _attackTarget;
    /// <summary>
    /// {0} is the object name, {1} the weapon name and {2} the ammo text; "Gun" with 3 bullets
    /// gives "&lt;size=-10&gt;Gun III&lt;/size&gt;" followed by the name on the next line.
    /// </summary>
    const string _infoTextTpl = "<size=-10>{1} {2}</size>\n{0}";
    public WeaponBehaviorEvent OnWeaponSelected = new WeaponBehaviorEvent();
    bool _started;

    public TargetSelectBehavior TargetSelector { get { return _targetSelectBehavior; } }

    public int Bullets { get { return _attackBehavior.Bullets; } }
    /// <summary>
    /// Fraction of the magazine left, e.g. 3 of 12 bullets gives 0.25.
    /// </summary>
    public float BulletsLeftPercentage { get { return (float)Bullets / (float)_attackBehavior.BulletsTotal; } }
    public float AttackRange { get { return _attackBehavior.AttackRange; } }
    public bool IsTargetInRange { get { return _attackBehavior.IsTargetInRange; } }
    public string WeaponName { get; private set; }
    public bool IsDead { get { return _damageBehaviour.IsDead; } }
    public WeaponAttackBehaviour AttackBehavior { get { return _attackBehavior; } }

    public string InfoText {
        get {
            string numBulletsString = string.Empty;
            if (_attackBehavior.IsEmpty) {
                numBulletsString = _attackBehavior.IsReloading ? "Reloading" : "Empty";
            } else {
                numBulletsString = new string('I', Bullets);
            }
            return string.Format(_infoTextTpl, name, WeaponName, numBulletsString);
        }
    }

    void Awake() {
        _attackBehavior = GetComponent<WeaponAttackBehaviour>();
        _repairBehavior = GetComponent<RepairBehavior>();
        _damageBehaviour = GetComponent<DamageBehavior>();
        _damageBehaviour.OnDeath += _damageBehaviour_OnDeath;
        _targetSelectBehavior = GetComponent<TargetSelectBehavior>();
        // Copied here and again by SetWeapon; with no weapon yet AttackRange is 0.
        _targetSelectBehavior.TargetMinDistance = _attackBehavior.AttackRange;
        _targetSelectBehavior.OnNewTargetSelected.AddListener(OnNewTargetSelected);
        _showTargetLine = true;
    }

    void Start() {
        // OnEnable has already run at this point and created the tap circle that SetWeapon writes
        // to.
        if (StartWeapon != string.Empty) {
            SetWeapon(StartWeapon);
        }
        _started = true;
    }

	void Update () {
        if (_tapCircle != null) {
            _tapCircle.SetText(InfoText);
            // The fill grows as bullets are spent: 3 of 12 left gives 1 - 0.25 = 0.75. Tapping is
            // blocked while a reload runs, and the circle flashes when the magazine is empty.
            _tapCircle.SetFill(1f - BulletsLeftPercentage);
            _tapCircle.SetTappable(!_attackBehavior.IsReloading);
            _tapCircle.SetFlashing(_attackBehavior.IsEmpty);
        }
	}

    void OnEnable() {
        // OnEnable runs before Start on the first enable, so this only re-equips on later enables,
        // which also refills the magazine through SetWeapon.
        if (_started && StartWeapon != string.Empty) {
            SetWeapon(StartWeapon);
        }
        SetTapCircleActive(true);
    }

    public void OnDisable() {
         SetTapCircleActive(false);
    }

    public void SetTapCircleActive(bool active) {

        // The circle is made once and afterwards only shown or hidden, so its tap listener is
        // added a single time.
        if (_tapCircle == null) {
            PrefabList prefabs = ServiceLocator.GetPrefabList();
            GameObject go = Instantiate(prefabs.TapCircleDriver, Vector3.zero, Quaternion.identity);
            _tapCircle = go.GetComponent<TapCircleBehaviour>();
            _tapCircle.Follow = gameObject;
            _tapCircle.SetText(InfoText);
            _tapCircle.OnTapped.AddListener(OnTapped);
            _tapCircle.transform.SetParent(FightSceneController.Instance.Canvas.transform);
            // SetParent keeps world scale by default, so the scale is reset after moving the
            // circle under the canvas.
            _tapCircle.transform.localScale = Vector3.one;
        }
        _tapCircle.gameObject.SetActive(active);
        
    }

    void OnTapped(GameObject item) {
        _attackBehavior.Reload();
    }

    public void SetFocus(bool hasFocus) {
    }

    void _damageBehaviour_OnDeath() {
        // The global event is posted before the local OnDeath listeners run; both get the position
        // at the moment of death.
        Events.Post(this, EventEnum.DriverEatenByZombie, transform.position);
        OnDeath.Invoke(transform.position);
    }

    public void SetFightMode(bool b) {
        _targetSelectBehavior.enabled = b;
        _attackBehavior.enabled = b;
        _showTargetLine = b;
    }

    public int SkinIndex { get { return GetComponent<CharTransformer>().SkinIndex; } }

    public void SetWeapon(string id) {
        _attackBehavior.SetWeapon(id);
        _targetSelectBehavior.TargetMinDistance = _attackBehavior.AttackRange;
        // Fallback title is the id without "SA_Wep_", e.g. "SA_Wep_Pistol" becomes "Pistol"; a
        // weapon config whose Id matches the id replaces it with its Title.
        WeaponName = id.Replace("SA_Wep_", string.Empty);
        WeaponConfig wDef = GameManager.Instance.WeaponConfig.items.FirstOrDefault(o => o.Id + string.Empty == id);
        if (wDef != null) {
            WeaponName = wDef.Title;
        }
        OnWeaponSelected.Invoke(_attackBehavior.Weapon);
        _tapCircle.SetText(InfoText);
        Debug.Log("attackdriver: set weapon to " + WeaponName);
    }

    public void SetTarget(AttackZombieController dmgObject) {
        _attackTarget = dmgObject;
        // The argument must carry a DamageBehavior, which becomes the weapon's target; the
        // controller itself is kept for GetTarget.
        _attackBehavior.SetTarget(dmgObject.GetComponent<DamageBehavior>());
    }

    public AttackZombieController GetTarget() { return _attackTarget; }

    public AttackResult Attack() {
        AttackResult result = _attackBehavior.Attack();
        _tapCircle.SetText(InfoText);
        return result;
    }

    /// <summary>
    /// Builds a new list of the given zombies whose 3D distance is at most the weapon's range, in
    /// input order, leaving the input list unchanged.
    /// </summary>
    public List<AttackZombieController> GetZombiesInRange(List<AttackZombieController> allZombies) {
        float wRange = AttackRange;
        List<AttackZombieController> inRangeButNotMe = new List<AttackZombieController>();
        foreach (AttackZombieController go in allZombies) {
            float dist = Vector3.Distance(go.transform.position, transform.position);
            if (dist <= wRange) {
                inRangeButNotMe.Add(go);
            }
        }
        return inRangeButNotMe;
    }

    void OnNewTargetSelected(GameObject newTarget, GameObject oldTarget) {
        // A null selection only clears the stored transform; a new target reaches the weapon only
        // while attacking is enabled, as switched by SetFightMode.
        if (newTarget == null) {
            _target = null;
        } else {
            _target = newTarget.transform;
            if (_attackBehavior.enabled) {
                _attackBehavior.SetTarget(newTarget.GetComponent<DamageBehavior>());
            }
        }
    }
}
