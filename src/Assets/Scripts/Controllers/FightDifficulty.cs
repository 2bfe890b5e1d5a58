using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Turns the combined attack stats of the fighting drivers into zombie spawn rate, health and
    /// speed.
    /// </summary>
    public class FightDifficulty
    {
        private List<AttackDriverController> _driverz = new List<AttackDriverController>();

        public void AddDriver(AttackDriverController driver) {
            _driverz.Add(driver);
        }

        /// <summary>
        /// Gets the average range of attack from all drivers
        /// </summary>
        public float AttackRangeAvg { get; private set; }

        /// <summary>
        /// Gets the total bullets of all drivers combined
        /// </summary>
        public int BulletsTotal { get; private set; }

        /// <summary>
        /// Gets the average attack damage from all drivers
        /// </summary>
        public float AttackDamageAvg { get; private set; }
        
        /// <summary>
        /// Gets the average attack speed from all drivers
        /// </summary>
        public float AttackSpeedAvg { get; private set; }
        
        /// <summary>
        /// Gets the average zombie speed based attack ranges and speed
        /// </summary>
        public float ZombieSpeedAvg { get; private set; }
        
        /// <summary>
        /// Gets the avergage zombie spawn interval
        /// </summary>
        public float ZombieSpawnInterval { get; private set; }
        
        /// <summary>
        /// Gets the max zombie health
        /// </summary>
        public float ZombieHealthMax { get; private set; }

        /// <summary>
        /// mainDifficulty is the saved fight difficulty, kept between 0.5 and 1.5. With no drivers
        /// added, Average throws.
        /// </summary>
        public void Calculate(float mainDifficulty = 1) {
            //calculated averages
            AttackRangeAvg = _driverz.Average(o => o.AttackBehavior.AttackRange);
            BulletsTotal = _driverz.Sum(o => o.AttackBehavior.BulletsTotal);
            AttackDamageAvg = _driverz.Average(o => o.AttackBehavior.AttackDamage);
            AttackSpeedAvg = _driverz.Average(o => o.AttackBehavior.AttackSpeed);
            

            float distanceSpeed = AttackRangeAvg * AttackSpeedAvg;
            // Bullets times damage, clamped to 5..55, so the spawn interval moves at most 0.5
            // seconds from this term.
            float bulletsDamage = Mathf.Clamp(BulletsTotal * AttackDamageAvg, 5, 55);

            // Example: bulletsDamage 30 at difficulty 1 gives 2 - 0.3 = 1.7 seconds; at 1.5 it is
            // 0.7 seconds, and at 0.5 it is 2.7.
            ZombieSpawnInterval = 2 - bulletsDamage * 0.01f + (1f - mainDifficulty) * 2;

            // Example: 30 / 4 * 1 = 7.5, inside the 1..10 range.
            ZombieHealthMax = Mathf.Clamp(bulletsDamage / 4 * mainDifficulty, 1, 10);

            // Range times attack speed scaled by difficulty, held to 10..30.
            ZombieSpeedAvg = Mathf.Clamp(distanceSpeed * mainDifficulty, 10, 30);
        }
    }
}
