using System.Linq;
using Assets.Config;
using Assets.Enum;
using Assets.Scripts.Car;
using Assets.Scripts.Enum;
using Assets.Scripts.Game;
using Assets.Scripts.Misc;
using MonsterLove.StateMachine;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Runs the game scene: spawns the active car with its drivers waiting beside it and hands it
    /// to the scene's pieces, follows the game state and the car's state, counts the run into
    /// Stats and the HUD, builds the road ahead of the car and ends the run on the game-over
    /// screen.
    /// </summary>
    public class PlaySceneController : MonoBehaviour, IGameStateDependent
    {
        public static PlaySceneController Instance { get; private set; }

        public Transform CarSpawnPoint;
        public InitSceneController InitScene;
        public FightSceneController FightScene;
        public DrivingBoundaries Boundaries;
        public BlockConstructor Blocks;
        public AstarPath Astar;
        public LayerMask FloorLayer;
        public ScreenshotComposer Screenshots;
        [Tooltip("Its driving music is the one whose pitch the car's engine sound sets")]
        public MusicController Music;
        [Tooltip("The road is built at least this far ahead of the car")]
        public float BuildAheadDistance = 100f;
        [Tooltip("Seconds stopped at a warehouse before the fight starts")]
        public float FightDelay = 1f;
        [Tooltip("Seconds after the last driver is thrown until the game-over screen")]
        public float GameOverDelay = 2f;

        /// <summary>
        /// This run's statistics; the fight difficulty starts from the saved one.
        /// </summary>
        public Statistics Stats { get; private set; }

        private ICarController _car;
        private CarConfig _carConfig;
        private StateMachine<GameState> _gameFsm;
        private UiController _ui;
        private int _driverCount;
        private int _driversThrown;
        private bool _paused;
        private bool _gameOver;

        void Awake()
        {
            Instance = this;
            var saveGame = GameManager.Instance.SaveGame;
            Stats = new Statistics { FightDifficulty = saveGame.Statistics.FightDifficulty };

            // The active car, named by its id, as CarControllerBasic looks its item up by name. It
            // wakes at the prefab's own place, which its drivers' spawn points are measured from,
            // and only then moves to the start.
            UpgradeItem activeCar = saveGame.GetActiveItems(UpgradeItemType.Car).First();
            _carConfig = GameManager.Instance.CarConfig.items.First(c => c.Id + "" == activeCar.Id + "");
            GameObject car = Instantiate(_carConfig.Prefab);
            car.name = _carConfig.Id + "";
            car.transform.position = CarSpawnPoint.position;
            _car = car.GetComponent<ICarController>();
            _car.OnCollided += CarCollided;
            var engineSound = car.GetComponent<CarEngineSound>();
            if (engineSound != null && Music != null)
                engineSound.DrivingMusic = Music.Driving;

            Events.AddListener(this, EventEnum.DriverFlyingMale, DriverThrown);
            Events.AddListener(this, EventEnum.DriverFlyingFemale, DriverThrown);
        }

        void Start()
        {
            _ui = UiController.Instance;
            var saveGame = GameManager.Instance.SaveGame;

            string[] driverIds = PickDriverIds(saveGame);
            string[] weaponIds = saveGame.GetItems(UpgradeItemType.Weapon).Where(i => i.Unlocked).Select(i => i.Id + "").ToArray();
            _driverCount = driverIds.Length;
            _car.SetDriverz(driverIds, weaponIds);
            _car.ShowDrivers(true, true);

            var carBasic = _car.GameObject.GetComponent<CarControllerBasic>();
            if (carBasic != null)
                carBasic.Boundaries = Boundaries;
            ServiceLocator.GetSceneAnimationController().Follow(_car.GameObject.transform);
            FightScene.Prepare(_car.GameObject, Astar, _ui, FloorLayer);
            FightScene.OnZombieDied.AddListener(ZombieKilled);
            InitScene.PrepareScene(_car.GameObject, Astar);

            // The road the car waits on is free of obstacles.
            while (RoadAhead() < BuildAheadDistance)
                Blocks.AddBlock(false);
        }

        public ICarController GetCarController()
        {
            return _car;
        }

        public void Bind(StateMachine<GameState> gameFsm)
        {
            _gameFsm = gameFsm;
            _gameFsm.Changed += GameStateChanged;
        }

        /// <summary>
        /// The in-game menu pauses the run. Accelerating starts the car: from the start the
        /// waiting drivers leave first, after a warehouse they are already on board.
        /// </summary>
        private void GameStateChanged(GameState state)
        {
            if (state == GameState.Menu)
            {
                Time.timeScale = 0f;
                _paused = true;
            }
            else if (_paused)
            {
                Time.timeScale = 1f;
                _paused = false;
            }

            if (state != GameState.Accelerating)
                return;

            var carState = _car.Fsm.State;
            if (carState == CarState.Waiting)
            {
                Stats.RunStartTime = Time.time;
                InitScene.PrepareDriving();
            }
            if (carState == CarState.Waiting || carState == CarState.Stopped)
                _car.StartDriving();
        }

        void Update()
        {
            if (_gameFsm != null)
                FollowCar(_gameFsm.State, _car.Fsm.State);

            CountRun();

            while (RoadAhead() < BuildAheadDistance)
                Blocks.AddBlock();
        }

        /// <summary>
        /// The game state follows the car: driving once it drives, the warehouse states while it
        /// brakes and stops at a stop line, then the fight; a crash ends the run.
        /// </summary>
        private void FollowCar(GameState gameState, CarState carState)
        {
            if (carState == CarState.Crash)
            {
                if (gameState != GameState.Crashing && gameState != GameState.GameOver)
                    Crash();
                return;
            }

            switch (gameState)
            {
                case GameState.Accelerating:
                    if (carState == CarState.Driving)
                        _gameFsm.ChangeState(GameState.Driving);
                    break;
                case GameState.Driving:
                    if (carState == CarState.Braking)
                        _gameFsm.ChangeState(GameState.BrakingAtWarehouse);
                    break;
                case GameState.BrakingAtWarehouse:
                    if (carState == CarState.Stopped)
                    {
                        _gameFsm.ChangeState(GameState.StoppedAtWarehouse);
                        Invoke("StartFight", FightDelay);
                    }
                    break;
            }
        }

        private void StartFight()
        {
            if (_gameFsm.State == GameState.StoppedAtWarehouse)
                _gameFsm.ChangeState(GameState.Fighting);
        }

        /// <summary>
        /// The car throws its drivers; once the last one flies (DriverThrown) the game-over screen
        /// follows. Without drivers it follows at once.
        /// </summary>
        private void Crash()
        {
            _gameFsm.ChangeState(GameState.Crashing);
            if (_driverCount == 0)
                Invoke("GameOverAfterCrash", GameOverDelay);
        }

        private void DriverThrown(object options)
        {
            if (_gameFsm == null || _gameFsm.State != GameState.Crashing)
                return;

            _driversThrown++;
            if (_driversThrown == _driverCount)
                Invoke("GameOverAfterCrash", GameOverDelay);
        }

        private void GameOverAfterCrash()
        {
            AddScreenshot(0, 1);
            ShowGameOver(false);
        }

        /// <summary>
        /// The capture goes to slot index of a composed image of slots captures side by side.
        /// </summary>
        public void AddScreenshot(int index, int slots)
        {
            Screenshots.Slots = slots;
            Screenshots.AddScreenshot(index);
        }

        /// <summary>
        /// Ends the run once: the composed screenshot is written for sharing, the run's stats go
        /// to the game-over screen and "gameover" loads through the loading panel.
        /// </summary>
        public void ShowGameOver(bool showLoadingInstantly)
        {
            if (_gameOver)
                return;
            _gameOver = true;

            CountRun();
            _gameFsm.ChangeState(GameState.GameOver);
            Screenshots.SaveComposedImage(GameConstants.GetScreenshotPath());
            GameOverController.LastStats = Stats;
            LoadingController.Instance.Load(GameConstants.Scenes.GameOver, showLoadingInstantly, false, true);
        }

        /// <summary>
        /// Coins count as the run's credits; zombies run over count as killed.
        /// </summary>
        private void CarCollided(CollideableProp.CollisionTypeEnum collisionType, CollideableProp.CollisionEffectEnum collisionEffect, Vector3 collisionPoint, float newHealth, float maxHealth)
        {
            if (collisionType == CollideableProp.CollisionTypeEnum.Coin)
                Stats.CreditsCollected++;
            if (collisionType == CollideableProp.CollisionTypeEnum.Zombie)
                ZombieKilled();
        }

        private void ZombieKilled()
        {
            Stats.ZombiesTotal++;
            Stats.ZombiesMax = Stats.ZombiesTotal;
        }

        /// <summary>
        /// The run's distance is the car's, in whole metres; this run is its own best. The HUD
        /// shows the values at its next refresh.
        /// </summary>
        private void CountRun()
        {
            int meters = Mathf.FloorToInt(_car.TotalDistance);
            Stats.MetersDrivenTotal = meters;
            Stats.MetersDrivenMax = meters;

            _ui.SetValue(UiValueType.Distance, meters + "");
            _ui.SetValue(UiValueType.Credits, Stats.CreditsCollected + "");
            _ui.SetValue(UiValueType.Health, Mathf.CeilToInt(_car.Damage) + "");
        }

        /// <summary>
        /// How far the road built so far reaches beyond the car.
        /// </summary>
        private float RoadAhead()
        {
            return Blocks.RoadBlocks.StartPos.z - _car.GameObject.transform.position.z;
        }

        /// <summary>
        /// The car's seats are filled with the unlocked drivers, taken in turn when there are
        /// fewer of them than seats: a fight needs a searcher and at least one attacker.
        /// </summary>
        private string[] PickDriverIds(SG.SaveGame saveGame)
        {
            string[] unlocked = saveGame.GetItems(UpgradeItemType.Driver).Where(i => i.Unlocked).Select(i => i.Id + "").ToArray();
            if (unlocked.Length == 0)
                return unlocked;

            int seats = _carConfig.Seats > 0 ? _carConfig.Seats : unlocked.Length;
            return Enumerable.Range(0, seats).Select(i => unlocked[i % unlocked.Length]).ToArray();
        }
    }
}
