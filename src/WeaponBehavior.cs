using Assets;
using Assets.Enum;
using Assets.Scripts.Enum;
using UnityEngine;

/// <summary>
/// One weapon an attack driver carries, on a child named by its Weapon id, so
/// WeaponAttackBehaviour.SetWeapon can pick it by name. Its values are those of its saved level.
/// </summary>
public class WeaponBehavior : MonoBehaviour
{
    public float AttackDamage = 1f;
    public float AttackSpeed = 1f;
    public float AttackRange = 10f;
    [Tooltip("Seconds a reload takes")]
    public float ReloadSpeed = 2f;
    public int Bullets = 6;
    public WeaponAnimation WeaponType = WeaponAnimation.Handgun;
    public Bullet BulletType = Bullet.Standard;
    public AudioSource ShotSound;
    public ParticleSystem MuzzleFlash;

    /// <summary>
    /// The upgrades of the weapon's saved level are applied once, when the weapon first wakes,
    /// before anyone reads its values.
    /// </summary>
    void Awake()
    {
        var upgrades = GetComponent<WeaponUpgradeList>();
        if (upgrades == null)
            return;

        UpgradeItem item = GameManager.Instance.SaveGame.GetItem(UpgradeItemType.Weapon, name);
        if (item != null)
            upgrades.ApplyTillLevel(item.Level);
    }

    public void Fire()
    {
        if (ShotSound != null)
            ShotSound.Play();
        if (MuzzleFlash != null)
            MuzzleFlash.Play();
    }
}
