/*
 * Drives the game scene through the player host. Drive starts a run with obstacles and warehouses
 * off, Place drops a named obstacle prefab or the simple zombie ahead of the car, and Tap presses
 * the mouse for one frame. Car, CarPos, State and Tap are internal so that FightTests can use them
 * too. The later facts work on BlockConstructor and DrivingBoundaries directly, checking their
 * counting and penalties apart from a full run.
 */
using System.Linq;
using Assets;
using Assets.Enum;
using Assets.Scripts.Car;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class GameSceneTests : PlayerTest
    {
        internal static ICarController Car { get { return PlaySceneController.Instance.GetCarController(); } }
        internal static Vector3 CarPos { get { return Car.GameObject.transform.position; } }
        internal static GameState State { get { return GameController.Instance.Fsm.State; } }
        static string Hud(string name) { return Host.Text(name); }

        /// <summary>A press of the mouse at that screen x for one frame, then a second's driving.</summary>
        internal static void Tap(float x)
        {
            // Y sits at mid-screen; only x matters, because the screen half decides the side.
            Input.SetMousePosition(new Vector2(x, Screen.height / 2f));
            Input.SetMouseButton(0, true);
            // The button is held for exactly one frame and then released. The following second
            // lets a lane change finish before the caller measures.
            EngineHost.Frame();
            Input.SetMouseButton(0, false);
            EngineHost.Run(1f);
        }

        /// <summary>Starts the run through the start screen; the road ahead gets no obstacles and no warehouse.</summary>
        void Drive(params string[] commands)
        {
            Start("game");
            var blocks = Find<BlockConstructor>();
            // Both are turned off so the road holds only what Place puts on it.
            blocks.PlaceObstacles = blocks.PlaceWarehouses = false;
            Run("click Start", "click Close");
            Run(commands);
        }

        /// <summary>A prop of the level's set, put on the road that far ahead of the car.</summary>
        static void Place(string prop, float ahead, float y = 0f)
        {
            // "Zombie" maps to the simple character prefab; any other name is the first resource
            // under Obstacles with exactly that name. First throws if there is none.
            var prefab = prop == "Zombie" ? PrefabList.Instance.CharSimple : Resources.LoadAll<GameObject>("Obstacles").First(o => o.name == prop);
            // The y offset is left at 0 except for props such as the oil slick that sit lower.
            Object.Instantiate(prefab, CarPos + new Vector3(0f, y, ahead), Quaternion.identity);
        }

        [Fact]
        public void StartOpensFirstPlayDialogAndClosingItDrivesOff()
        {
            Start("game", "wait 3");
            Assert.StartsWith("The dead walk the roads.", Hud("IntroText"));
            var waiting = Car.GetDriverz().ToArray();
            Assert.True(waiting.Length > 0 && waiting.All(d => d != null && d.activeInHierarchy));
            var music = Find<MusicController>();
            Assert.True(music.Start.isPlaying);
            var sign = Host.Find("TitleSign")[0].transform;
            float signY = sign.position.y;
            Run("click Start", "wait 0.5");
            // The title sign has risen more than 2 units within half a second of the Start click.
            Assert.True(sign.position.y > signY + 2f);
            Assert.NotNull(Hud("FirstPlayText"));
            // The first-play dialog holds the run: the state stays Start and the car stays Waiting
            // until Close is clicked.
            Assert.Equal(GameState.Start, State);
            Assert.Equal(CarState.Waiting, Car.Fsm.State);

            Run("click Close", "wait 4");
            Assert.Null(Hud("FirstPlayText"));
            Assert.Equal(GameState.Driving, State);
            Assert.All(waiting, d => Assert.False(d.activeInHierarchy));
            // After 4 seconds of driving, the car is more than 20 units past its start.
            Assert.True(CarPos.z > GameScene.CarStart.z + 20f);
            Assert.Empty(Host.Find("TitleSign"));
            Assert.Empty(Host.Find("StartBarrier"));
            Assert.True(music.Driving.isPlaying && !music.Start.isPlaying);
        }

        [Fact]
        public void KeysAndButtonsChangeLaneAndRoadIsBuiltAhead()
        {
            Drive("wait 1");
            float x = CarPos.x;
            Run("key RightArrow", "wait 1");
            // One lane step is 0.5 on x, so two Left clicks end up 0.5 to the left of where the
            // car began.
            Assert.Equal(x + 0.5f, CarPos.x);
            Run("click Left", "wait 1", "click Left", "wait 1");
            Assert.Equal(x - 0.5f, CarPos.x);
            // The mouse held on a half of the screen steers to that side.
            Tap(Screen.width * 0.75f);
            // A tap on the right half moves the car one lane right, back to x; a tap on the left
            // half moves it back to x - 0.5.
            Assert.Equal(x, CarPos.x);
            Tap(Screen.width * 0.25f);
            Assert.Equal(x - 0.5f, CarPos.x);

            var road = Find<RoadBlockRepeater>();
            Run("wait 10");
            // The next road block is built between 100 and 200 units ahead of the car.
            Assert.InRange(road.StartPos.z - CarPos.z, 100f, 200f);
            // What lies behind goes back to its pool: only the blocks near the car are live.
            Assert.InRange(Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("Road") && t.name.EndsWith("(Clone)") && t.gameObject.activeInHierarchy), 2, 5);
            int meters = Mathf.FloorToInt(Car.TotalDistance);
            Assert.Equal(meters, PlaySceneController.Instance.Stats.MetersDrivenTotal);
            // The HUD distance may lag up to 60 m behind the floored total, but it never runs
            // ahead of it.
            Assert.InRange(int.Parse(Hud("Distance").Split(' ')[0]), meters - 60, meters);
            // Near top speed the engine plays its last clip and the driving music is pitched up.
            Assert.Same(Car.GameObject.GetComponent<CarEngineSound>().ClipByRpm.Last(), Car.GameObject.GetComponent<AudioSource>().clip);
            var music = Find<MusicController>().Driving;
            Assert.True(music.isPlaying);
            Assert.InRange(music.pitch, 1.09f, 1.12f);
        }

        [Fact]
        public void CoinsZombiesAndObstaclesAreCounted()
        {
            Drive("wait 0.1");
            // Coin, crate and zombie lie 8, 14 and 20 units ahead, all in the car's lane, so all
            // three are met within the 2 seconds waited.
            Place("Coin", 8f);
            Place("Crate", 14f);
            Place("Zombie", 20f);
            int zombieHits = 0;
            Events.AddListener(Find<GameController>(), EventEnum.ZombieHitOnRoad, o => zombieHits++);
            Run("wait 2");
            Assert.Equal(1, zombieHits);
            var stats = PlaySceneController.Instance.Stats;
            Assert.Equal((1, 1), (stats.CreditsCollected, stats.ZombiesTotal));
            Assert.Equal(8.5f, Car.Damage);
            Assert.Equal(("1", "9"), (Hud("Credits"), Hud("Health")));
            Assert.NotEmpty(Host.Find("Ragdoll(Clone)"));
        }

        [Fact]
        public void OilSlickWhereObstaclePlacerPutsItSpinsTheCar()
        {
            Drive("wait 0.1");
            var states = new System.Collections.Generic.List<CarState>();
            // Each state change is recorded in order; an empty list would mean the car never spun.
            Car.Fsm.Changed += states.Add;
            // The slick is sunk 0.2 units below the road.
            Place("OilSlick", 8f, -0.2f);
            Run("wait 2");
            Assert.Equal(new[] { CarState.Rotating, CarState.Driving }, states);
        }

        [Fact]
        public void CrashEndsTheRunOnTheGameOverScreen()
        {
            Drive("wait 0.1");
            Place("Coin", 8f);
            // The car collects the coin, then meets two roadblocks, so the crash happens with one
            // coin in the run.
            Place("Roadblock", 16f);
            Place("Roadblock", 24f);
            Run("wait 2");
            Assert.Equal(CarState.Crash, Car.Fsm.State);
            Assert.Equal(GameState.Crashing, State);
            Assert.True(Find<MusicController>().GameOver.isPlaying);
            var stats = PlaySceneController.Instance.Stats;
            // The crash scene runs 4 seconds before the gameover scene loads; the saved credits
            // and meters then match this run.
            Run("wait 4");
            Assert.Equal("gameover", SceneManager.GetActiveScene().name);
            Assert.Equal(1, SaveLoadManager.Load().Statistics.CreditsCollected);
            Assert.Equal(stats.MetersDrivenTotal, SaveLoadManager.Load().Statistics.MetersDrivenTotal);
            Assert.True(stats.MetersDrivenTotal > 20f);
        }

        [Fact]
        public void MenuPausesTheRunAndClosingResumesIt()
        {
            Drive("wait 2");
            Run("click Menu");
            Assert.Equal(GameState.Menu, State);
            // A time scale of 0 stops the car: its z is the same after a further second.
            Assert.Equal(0f, Time.timeScale);
            Assert.NotEmpty(Host.Find("Upgrades"));
            float z = CarPos.z;
            Run("wait 1");
            Assert.Equal(z, CarPos.z);
            Run("click Close", "wait 1");
            Assert.Equal(GameState.Driving, State);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(CarPos.z > z);
        }

        [Fact]
        public void BlockConstructorCountsDifficultyLanesAndWarehouses()
        {
            Start("game");
            var scene = Find<BlockConstructor>();
            // A copy of the scene's constructor is used, so the blocks counted here start from the
            // copy's own count.
            var blocks = Object.Instantiate(scene);
            var warehouse = blocks.WarehouseContr;
            int lanesChanged = 0;
            GameController.Instance.LanesChanged.AddListener(l => lanesChanged = l);
            // Slot 0 is never filled, hence Skip(1) below; blocks 1 to 15 each record the
            // difficulty after being added.
            var difficulty = new int[16];
            var warehouseBlocks = new System.Collections.Generic.List<int>();
            for (int i = 1; i < difficulty.Length; i++)
            {
                var before = warehouse.CurrentBlock;
                blocks.AddBlock(false);
                difficulty[i] = blocks.Difficulty;
                // A change of the warehouse's current block marks the block that held a warehouse,
                // here blocks 6 and 11.
                if (warehouse.CurrentBlock != before) warehouseBlocks.Add(i);
            }
            // Up one after the 5th block, then every 2nd, capped at 10.
            Assert.Equal(new[] { 5, 5, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 10 }, difficulty.Skip(1));
            Assert.Equal(new[] { 6, 11 }, warehouseBlocks);
            Assert.Equal(3, blocks.RoadBlocks.Lanes);
            Assert.Equal(3, lanesChanged);
        }

        [Fact]
        public void WarehouseStopAreaHoldsNothingButTheStopLine()
        {
            Start("game");
            var blocks = Find<BlockConstructor>();
            var warehouse = blocks.WarehouseContr;
            var stopLines = new System.Collections.Generic.List<float>();
            // Twelve blocks contain two warehouses, whose stop lines are recorded as z values.
            for (int i = 0; i < 12; i++)
            {
                var before = warehouse.CurrentBlock;
                blocks.AddBlock();
                if (warehouse.CurrentBlock != before) stopLines.Add(warehouse.StopLine.transform.position.z);
            }
            Assert.Equal(2, stopLines.Count);
            // The car brakes at the line and stops 13 units past it: nothing else to meet there.
            var props = Object.FindObjectsOfType<CollideableProp>().Where(p => p != warehouse.StopLine)
                .Select(p => p.GetComponent<Collider>().bounds).ToList();
            Assert.NotEmpty(props);
            // A prop fails this check if its bounds on z overlap the span from a stop line to 13
            // units past it.
            Assert.All(stopLines, z => Assert.DoesNotContain(props, b => b.min.z <= z + 13f && b.max.z >= z));
        }

        [Fact]
        public void DrivingBoundariesPenaliseTheEdgesOfTheRoad()
        {
            var b = new GameObject("Bounds").AddComponent<DrivingBoundaries>();
            b.SetByRoadSize(1);
            // The argument is compared with bounds taken from the component's own position. Road
            // size 2 moves the far edge out, so 26 carries no penalty and 40 does.
            Assert.Equal((3f, 0f, 0f, 2f), (b.GetPenalty(2), b.GetPenalty(5), b.GetPenalty(24), b.GetPenalty(26)));
            b.SetByRoadSize(2);
            Assert.Equal((0f, 2f), (b.GetPenalty(26), b.GetPenalty(40)));
            // Moving the boundaries 3 units on x shifts the results: 2 no longer carries a penalty
            // and 26 now carries 5.
            b.transform.position = new Vector3(3f, 0f, 0f);
            b.SetByRoadSize(1);
            Assert.Equal((0f, 5f), (b.GetPenalty(2), b.GetPenalty(26)));
            // The car keeps off the road's edge: a lane whose penalty is above 5 is not taken.
            Drive("key LeftArrow 5");
            Assert.Equal(0f, CarPos.x);
        }

        [Fact]
        public void PickupsChangeTheCar()
        {
            Drive("wait 0.1");
            var driving = Car.GameObject.GetComponent<CarBasicDrivingBehavior>();
            float top = driving.TopSpeed;
            Place("Invincible", 5f);
            Place("Crate", 10f);
            Place("SpeedUp", 15f);
            Place("Shrink", 20f);
            Run("wait 2.5");
            // The crate met behind the shield leaves Damage at 10; the top-speed gain is 10 to 11,
            // and the shrink wears off within 6 seconds.
            Assert.Equal(10f, Car.Damage);
            Assert.InRange(driving.TopSpeed - top, 10f, 11f);
            Assert.True(Car.GameObject.transform.localScale.x < 0.9f);
            Run("wait 6");
            Assert.Equal(1f, Car.GameObject.transform.localScale.x);
            Place("Crate", 30f);
            Run("wait 2");
            // Without a shield, the same crate takes Damage to 9.
            Assert.Equal(9f, Car.Damage);

            // A second shield within the first one's 7 s lasts its own 7 s.
            Place("Invincible", 5f);
            Run("wait 5");
            Place("Invincible", 5f);
            // The crate is met about 8 seconds after the first shield, past that shield's 7
            // seconds but within the second one's, so Damage stays 9.
            Run("wait 3");
            Place("Crate", 10f);
            Run("wait 1.5");
            Assert.Equal(9f, Car.Damage);

            // A crash in the air: the jump's end does not drive the wreck on.
            Run("wait 6");
            Place("Sprungschanze1", 5f);
            Run("wait 0.5");
            // With health set to 1 mid-jump, the crate crashes the car; afterwards the input
            // behaviour stays disabled.
            Car.GameObject.GetComponent<CarCollisionBehavior>().Health = 1f;
            Place("Crate", 0f);
            Run("wait 2");
            Assert.Equal(CarState.Crash, Car.Fsm.State);
            Assert.False(Car.GameObject.GetComponent<CarInputBehavior>().enabled);
        }
    }
}
