/*
 * Tracks a character's health, draws it as a row of icons and turns a fatal hit into a ragdoll.
 * Hit subtracts the damage and either pushes the body through ImpactReceiver or calls Die. Die
 * raises OnDeath once, asks CharTransformer to become a ragdoll and, for some bullet types, flings
 * the body with a blood trail.
 */
using System.Text;
using Assets.Enum;
using Assets.Scripts.Enum;
using UnityEngine;


public class DamageBehavior : MonoBehaviour
{
    public float Health = 2f;

    /// <summary>
    /// Awake copies Health's serialized value here unless SetMaxHealth replaces it later.
    /// </summary>
    private float _maxHealth;

    private ImpactReceiver _impactReceiver;
    public delegate void Death();
    public event Death OnDeath;

    private bool _isDead;

    /// <summary>
    /// IsDead reads Health directly. _isDead only keeps Die from running twice.
    /// </summary>
    public bool IsDead { get { return Health <= 0f; } }

    public float HealthPercent { get { return Health / _maxHealth; } }

    private StringBuilder _sb = new StringBuilder();


    void Awake()
    {
        _maxHealth = Health;
        _impactReceiver = GetComponent<ImpactReceiver>();
    }

    public void SetMaxHealth(float h)
    {
        _maxHealth = h;
        Health = h;
    }

    private void OnEnable()
    {
        // The flag is cleared on enable so a reused pooled object can die again.
        _isDead = false;
    }

    /// <summary>
    /// One icon is drawn per whole or partial point of max health, and everything from the first
    /// lost point onward follows a rich-text alpha tag. With max 3 and Health 1.5 the result is
    /// "II&lt;alpha=#33&gt;I".
    /// </summary>
    public string GetIcons()
    {
        // Clearing the shared builder avoids allocating a new one on each call.
        _sb.Length = 0;

        bool alpha = false;
        for (int i = 0; i < _maxHealth; i++)
        {
            bool current = Health <= i;

            if (current && !alpha)
            {
                _sb.Append("<alpha=#33>");
                alpha = true;
            }

            _sb.Append("I");
        }

        return _sb.ToString();
    }

    public bool Hit(float damage, Vector3 position, Vector3 source, WeaponBehavior weapon)
    {
        // The return value is true when this hit leaves health at or below zero. Later hits on a
        // dead body also return true, but Die does nothing more.
        Health -= damage;

        if (Health <= 0f)
        {
            Die(position, weapon);

            return true;
        }

        // The base push is 5, and a Big bullet raises it to 25.
        int force = 5;
        if (weapon != null)
        {
            if (weapon.BulletType == Bullet.Big)
            {
                force += 20;
            }
        }

        _impactReceiver.AddImpact(position, force, source);

        return false;
    }

    private void Die(Vector3 killShotSource, WeaponBehavior weapon)
    {
        if (_isDead)
        {
            return;
        }

        _isDead = true;
        if (OnDeath != null)
        {
            OnDeath();
        }

        var go = GetComponent<CharTransformer>().ChangeType(CharType.Ragdoll);//change self to a ragdoll

        string anim = "JustDie";
        if (weapon != null)
        {
            Rigidbody rb = go.GetComponentInChildren<Rigidbody>();

            // Only Standard (x1) and Big (x5) reach the force branch below. Small and Shotgun give
            // 0 and no trail.
            int mult = 0;
            switch (weapon.BulletType)
            {
                case Bullet.Small:
                    mult = 0;
                    anim = "JustDie";
                    break;
                case Bullet.Standard:
                    mult = 1;
                    anim = "Throw";
                    break;
                case Bullet.Big:
                    mult = 5;
                    anim = "Throw";
                    break;
                case Bullet.Shotgun:
                    mult = 0;
                    anim = "Explode";
                    break;
            }

            if (anim == "Throw")
            {
                EffectController.Instance.BloodTrail(rb.transform);
                // The first argument that Hit passes, scaled by mult, is applied as an instant
                // velocity change.
                rb.AddForce(killShotSource * mult, ForceMode.VelocityChange);
            }
        }
    }
}
