namespace Assets.Scripts.Upgrades.WeaponZ
{
    using System;
    using UnityEngine;

    /// <summary>
    /// One level of a weapon's upgrades: deltas added to the WeaponBehavior on the same object.
    /// </summary>
    [Serializable]
    public class WeaponUpgradeConfig
    {
        public float AttackDamage;
        public float AttackSpeed;
        public float AttackRange;
        [Tooltip("Added to the reload time, so a faster reload is negative")]
        public float ReloadSpeed;
        public int Bullets;

        private bool _applied;

        /// <summary>
        /// Adds the deltas once per instance, as CarUpgradeConfig does; repeat calls do nothing.
        /// </summary>
        public void Apply(GameObject go)
        {
            if (_applied)
                return;

            var weapon = go.GetComponent<WeaponBehavior>();
            weapon.AttackDamage += AttackDamage;
            weapon.AttackSpeed += AttackSpeed;
            weapon.AttackRange += AttackRange;
            weapon.ReloadSpeed += ReloadSpeed;
            weapon.Bullets += Bullets;

            _applied = true;
        }
    }
}
