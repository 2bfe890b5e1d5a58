/*
 * Plays the warehouse fight through the scripted player host. Each scene-level fact starts the
 * game, drives to the first warehouse and then taps zombie and driver circles by clicking their
 * clones by 1-based index, as a player would. The static accessors read the car, the game state
 * and the fight controller again on every use, so they always reflect the run now loaded.
 * FightUntil repeats TapZombie and reloads until a condition holds or a game-time limit runs out.
 * The last facts build fighters and zombies by hand to check difficulty clamping and single
 * attacks without a full fight.
 */
using System;
using System.Linq;
using Assets;
using Assets.Enum;
using Assets.Scripts;
using Assets.Scripts.Car;
using Assets.Scripts.Controllers;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class FightTests : PlayerTest
    {
        /// <summary>
        /// Borrowed from GameSceneTests so both classes read the same live car and game state.
        /// </summary>
        static ICarController Car { get { return GameSceneTests.Car; } }
        static GameState State { get { return GameSceneTests.State; } }
        static FightSceneController Fight { get { return FightSceneController.Instance; } }
        /// <summary>
        /// Rebuilt on every read: driver slot 0 is passed over, as it is the searcher in the
        /// three-seat car, and empty seats are dropped. With that car the array holds two fighters,
        /// and a fighter's position here plus one is the index that the driver circle clicks use.
        /// </summary>
        static AttackDriverController[] Fighters { get { return Car.GetDriverz().Skip(1).Where(d => d != null).Select(d => d.GetComponent<AttackDriverController>()).ToArray(); } }

        /// <summary>Drives from the start screen to the first warehouse, where the fight begins.</summary>
        void DriveToFight(float seconds = 16f)
        {
            Start("game");
            // Turned off before the run is started, so that only the waiting time decides how far
            // the car gets.
            Find<BlockConstructor>().PlaceObstacles = false;
            // The wait is in game seconds. The default of 16 is what the facts that need the fight
            // under way rely on, while the first fact passes 13 to catch the car just as it stops.
            Run("click Start", "click Close", "wait " + seconds);
        }

        /// <summary>Taps the first zombie circle that can be shot, else waits a moment.</summary>
        void TapZombie()
        {
            // FindIndex gives -1 when no circle can be shot. The click command counts from 1, so
            // when the third circle is tappable, n is 2 and the command reads "click
            // TapCircleZombie(Clone) 3".
            int n = Host.Find("TapCircleZombie(Clone)").FindIndex(c => c.GetComponent<TapCircleBehaviour>().IsTappable);
            // Waiting when nothing is tappable still moves game time on, so the loop in FightUntil
            // can reach its deadline.
            Run(n < 0 ? "wait 0.2" : "click TapCircleZombie(Clone) " + (n + 1));
        }

        /// <summary>Fights as a player does: shoots what is in range, reloads an empty fighter.</summary>
        void FightUntil(Func<bool> done, float seconds)
        {
            // The deadline is fixed once in game time and the condition is checked before every
            // round. For example, seconds = 40 at Time.time 100 stops the loop at 140, or earlier
            // once done() is true.
            for (float end = Time.time + seconds; !done() && Time.time < end;)
            {
                TapZombie();
                // Takes the first fighter with no bullets left. Fighters is read again on the next
                // line, which relies on the seat order staying the same between the two reads.
                int empty = Fighters.ToList().FindIndex(f => f.Bullets == 0);
                // A fighter that is already reloading is not clicked again; only the first empty
                // fighter is handled each round.
                if (empty >= 0 && !Fighters[empty].AttackBehavior.IsReloading)
                    Run("click TapCircleDriver(Clone) " + (empty + 1));
            }
        }

        [Fact]
        public void CarStopsAtTheStopLineAndTheFightStarts()
        {
            // Thirteen seconds is the point where the car has just stopped but the fight state has
            // not yet been entered; three more seconds follow below.
            DriveToFight(13f);
            var warehouse = Find<WarehouseController>();
            var car = Car.GameObject.transform.position;
            Assert.Equal(CarState.Stopped, Car.Fsm.State);
            // Exact float equality: the car has to come to rest exactly 13 units past the
            // warehouse's stop line on z.
            Assert.Equal(warehouse.StopLine.transform.position.z + 13f, car.z);
            Run("wait 3");
            Assert.Equal(GameState.Fighting, State);
            Assert.True(Find<MusicController>().Fighting.isPlaying);
            Assert.True(warehouse.CurrentBlock.Building.GetComponent<Collider>().enabled);
            Assert.True(AstarPath.active.gameObject.activeSelf);
            // The pathfinding grid is centred on the car's stopped z, so zombies path to where the
            // car actually stands.
            Assert.Equal(car.z, AstarPath.active.astarData.gridGraph.center.z);
            var drivers = Car.GetDriverz();
            // Only driver 0 gets a move target; the fighters are checked through their weapons
            // instead.
            Assert.NotNull(drivers[0].GetComponent<MoveToTarget>().Target);
            Assert.All(Fighters, f => Assert.Equal("Pistol", f.WeaponName));
            Assert.All(Fighters, f => Assert.Equal(f.AttackRange, f.TargetSelector.TargetMinDistance));
            // Pistol (6 bullets, 1 damage, range 12, speed 1) at difficulty 1.
            Assert.Equal((new Vector2(10f, 14f), new Vector2(2f, 1.5f)), (Fight.ZombieSpeedMinMax, Fight.ZombieHealthMinMax));
            Assert.NotEmpty(Host.Find("TapCircleZombie(Clone)"));
            // The bullets text is one "I" per bullet, so a full pistol shows six.
            Assert.Equal("IIIIII", Host.Text("Bullets"));
        }

        [Fact]
        public void TapsShootUntilAKillReloadAndSwap()
        {
            // A car with three seats: a searcher and two fighters.
            var save = GameManager.Instance.SaveGame;
            // Swaps the active car item for the second one at level 1 and saves it before the
            // scene starts, so the run uses the three-seat car.
            save.GetItems(UpgradeItemType.Car)[0].IsActive = false;
            var car = save.GetItems(UpgradeItemType.Car)[1];
            car.Level = 1;
            car.IsActive = true;
            SaveLoadManager.Save();
            DriveToFight();
            Assert.Equal(2, Fighters.Length);

            var stats = PlaySceneController.Instance.Stats;
            int kills = stats.ZombiesTotal;
            // Stops as soon as the kill count rises. The next assert expects exactly one more
            // kill, which shows that the loop ends right after the first kill.
            FightUntil(() => stats.ZombiesTotal > kills, 10f);
            Assert.Equal(kills + 1, stats.ZombiesTotal);
            Assert.Contains(Fighters, f => f.Bullets < 6);
            Assert.NotEmpty(Host.Find("Ragdoll(Clone)"));

            var shooter = Fighters.First(f => f.Bullets < 6);
            int index = Array.IndexOf(Fighters, shooter);
            // A tap on a fighter's own driver circle starts its reload. The circle number is the
            // fighter's array index plus one.
            Run("click TapCircleDriver(Clone) " + (index + 1));
            Assert.True(shooter.AttackBehavior.IsReloading);
            // Reloading takes under 1.6 game seconds, after which the magazine is back to six.
            Run("wait 1.6");
            Assert.Equal(6, shooter.Bullets);

            // Get reads the controller's private field by name. With two fighters, Swap toggles it
            // from 0 to 1 and back.
            Assert.Equal(0, Fight.Get("_attackDriverIndex"));
            Run("click Swap", "wait 0.5");
            Assert.Equal(1, Fight.Get("_attackDriverIndex"));
            // After a swap, the bullets text follows the selected fighter; at 6 bullets it reads
            // "IIIIII".
            Assert.Equal(new string('I', Fighters[1].Bullets), Host.Text("Bullets"));
            Run("click Swap");
            Assert.Equal(0, Fight.Get("_attackDriverIndex"));
            // The ragdoll sinks and goes back to its pool.
            var ragdoll = Host.Find("Ragdoll(Clone)").Single();
            Run("wait 4");
            Assert.False(ragdoll.activeInHierarchy);
        }

        [Fact]
        public void WonFightGoesBackToDrivingWithDifficultyUp()
        {
            DriveToFight();
            // Keeps shooting for up to 40 game seconds until the state leaves Fighting, then gives
            // the scene 2 seconds to settle back into driving.
            FightUntil(() => State != GameState.Fighting, 40f);
            Run("wait 2");
            Assert.Equal(GameState.Driving, State);
            Assert.Equal(CarState.Driving, Car.Fsm.State);
            // A won fight raises the difficulty from 1 to 1.1, compared to 4 decimal places.
            Assert.Equal(1.1f, PlaySceneController.Instance.Stats.FightDifficulty, 4);
            Assert.Empty(Host.Find("TapCircleZombie(Clone)"));
            Assert.DoesNotContain(Car.GetDriverz(), d => d != null && d.activeInHierarchy);
        }

        [Fact]
        public void LostFightEndsOnGameOverWithDifficultyDown()
        {
            DriveToFight();
            // No taps at all, so the zombies go unshot. The scene is polled once a second for up
            // to 60 seconds until it is no longer "game".
            for (int i = 0; i < 60 && SceneManager.GetActiveScene().name == "game"; i++)
                Run("wait 1");
            Assert.Equal("gameover", SceneManager.GetActiveScene().name);
            // Read from saved data, because the game scene is gone. A loss lowers the difficulty
            // from 1 to 0.9.
            Assert.Equal(0.9f, SaveLoadManager.Load().Statistics.FightDifficulty, 4);
        }

        /// <summary>A fighter with that weapon at the car, as the car shows them for a fight.</summary>
        static AttackDriverController Fighter(Weapon weapon)
        {
            // Spawned at the car. SetWeapon takes the weapon's enum name as a string.
            var go = Object.Instantiate(PrefabList.Instance.CharAttackDriver, Car.GameObject.transform.position, Quaternion.identity);
            var fighter = go.GetComponent<AttackDriverController>();
            fighter.SetWeapon(weapon.ToString());
            return fighter;
        }

        [Fact]
        public void FightDifficultyIsClamped()
        {
            Start("game");
            // A standalone FightDifficulty fed with hand-made fighters, separate from the fight
            // controller's own. Calculate takes the difficulty factor.
            var low = new FightDifficulty();
            low.AddDriver(Fighter(Weapon.SA_Wep_SawnOffShotgun));
            low.Calculate(0.5f);
            // 2 bullets x 2.5 damage = 5; range 6 x speed 0.8 x 0.5 = 2.4 -> 10; 5 / 4 x 0.5 -> 1.
            Assert.Equal(2.95f, low.ZombieSpawnInterval, 4);
            Assert.Equal((10f, 1f), (low.ZombieSpeedAvg, low.ZombieHealthMax));
            var high = new FightDifficulty();
            high.AddDriver(Fighter(Weapon.SA_Wep_Minigun));
            high.AddDriver(Fighter(Weapon.SA_Wep_Minigun));
            high.Calculate(1.5f);
            // 120 bullets x 0.8 -> 55; 15 x 6 x 1.5 -> 30; 55 / 4 x 1.5 -> 10.
            Assert.Equal(0.45f, high.ZombieSpawnInterval, 4);
            Assert.Equal((30f, 10f), (high.ZombieSpeedAvg, high.ZombieHealthMax));
        }

        [Fact]
        public void AttackMissesOutOfRangeHitsKillsAndNeedsReload()
        {
            Start("game");
            var fighter = Fighter(Weapon.SA_Wep_Pistol);
            // The fight controller is given only this fighter, so Shoot and the taps below act on
            // it alone.
            Fight.SetAttackDriverz(new[] { fighter });
            Func<float, float, AttackZombieController> zombie = (ahead, health) =>
            {
                // Zombies are placed straight ahead along z at the given distance, with their
                // health set through DamageBehavior.
                var z = Object.Instantiate(PrefabList.Instance.CharAttackZombie, fighter.transform.position + new Vector3(0f, 0f, ahead), Quaternion.identity).GetComponent<AttackZombieController>();
                z.GetComponent<DamageBehavior>().SetMaxHealth(health);
                return z;
            };
            var far = zombie(20f, 2f);
            // Twenty units is beyond the pistol's range of 12, so the shot costs no bullet and
            // deals no damage.
            Fight.Shoot(far);
            Assert.Equal((2f, 6), (far.Health, fighter.Bullets));

            var near = zombie(5f, 2f);
            fighter.SetTarget(near);
            var hit = fighter.Attack();
            Assert.Equal((AttackResultEnum.Hit, 1f, 1f, 5), (hit.Result, hit.Damage, near.Health, fighter.Bullets));
            int kills = PlaySceneController.Instance.Stats.ZombiesTotal;
            // This shot takes the remaining 1 health and counts as a kill in the run's statistics.
            Fight.Shoot(near);
            Assert.Equal(kills + 1, PlaySceneController.Instance.Stats.ZombiesTotal);
            Assert.True(near.IsDead);

            var tough = zombie(5f, 10f);
            fighter.SetTarget(tough);
            // Bullets so far: 6, then 5 after the hit, 4 after the kill, and 0 after these four
            // hits, which take the tough zombie from 10 to 6. The next Attack therefore reports
            // Reloading and deals no damage.
            for (int i = 0; i < 4; i++) fighter.Attack();
            Assert.Equal((AttackResultEnum.Reloading, 6f), (fighter.Attack().Result, tough.Health));
            Fight.Shoot(tough);
            // Shoot with an empty magazine also leaves the health at 6.
            Assert.Equal(6f, tough.Health);

            // In a fight a tap with every bullet shot asks for a reload (the fighter's Start fills it up first).
            int asked = 0;
            Events.AddListener(Fight, EventEnum.TapButReloadRequired, o => asked++);
            // Writes the controller's private flag so that taps are handled as in a fight without
            // driving to a warehouse.
            Fight.Set("_fighting", true);
            GameSceneTests.Tap(0f);
            while (fighter.Bullets > 0) fighter.Attack();
            GameSceneTests.Tap(0f);
            // Only the tap made with an empty magazine raised the event.
            Assert.Equal(1, asked);
        }
    }
}
