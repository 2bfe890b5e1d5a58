/*
 * Runs the fight at a warehouse once the game state machine enters Fighting. StartFight moves the
 * pathfinding grid to the car and rescans it, takes every driver except the first as a shooter,
 * and sizes zombie speed, health and spawn rate with FightDifficulty. It then sends the first
 * driver to search the warehouse. While _fighting is set, Update refreshes the bullet display,
 * marks zombies in reach of a loaded driver as tappable, and posts a reload event for taps when no
 * bullets are left. The fight ends as a loss when any shooter dies, through EndGame, or as a win
 * when the searcher returns to the car, through BackAtCar. Each ending nudges the saved fight
 * difficulty by 0.1. Prepare must run first, because StartFight uses Car and its ICarController.
 */
using Pathfinding;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets;
using Assets.GameBase;
using Assets.Scripts;
using Assets.Scripts.Car;
using Assets.Scripts.Enum;
using Assets.Scripts.EventClasses;
using Assets.Scripts.Fight;
using UnityEngine;
using Assets.Enum;
using UnityEngine.Events;
using MonsterLove.StateMachine;


public class FightSceneController
	: MonoBehaviour, IGameStateDependent
{
    private const string BulletTag = "I";

    public static FightSceneController Instance { get; private set; }

    public WarehouseController WarehouseController;
    public SearchProgress SearchProgress;

	public Material CarTransparentMaterial;
    public GameObject Car { get; private set; }

	public MeshRenderer ZombieSpawnArea;	
	public VisorRandomBehaviour Visor;
    
	public DefaultEvent OnDriverDied = new DefaultEvent();
	public AttackDriverControllerEvent OnDriverSwap = new AttackDriverControllerEvent();
	public DefaultEvent OnZombieDied = new DefaultEvent();
	public Transform2Event OnDriverTargetChange = new Transform2Event();

	public LayerMask ZombieLayer;

	/// <summary>
	/// Starting values only; StartFight replaces the interval with FightDifficulty's result and the
	/// speed and health ranges with values built from it.
	/// </summary>
	public float ZombieSpawnInterval = 1;
	public Vector2 ZombieSpeedMinMax = new Vector2(2,5);
	public Vector2 ZombieHealthMinMax = new Vector2(1,3);

	/// <summary>
	/// False when there is no current driver, when it is out of bullets, or when it is dead.
	/// </summary>
	public bool CanShoot
    {
        get {
            var driver = CurrentDriver;

            if (driver == null) return false;

            return driver.Bullets > 0 && !driver.IsDead;
        }
	}

	private AstarPath _astar;
    private UiController _uiController;
    private LayerMask _floorLayer;
    private StateMachine<GameState> _gameFsm;
    private ICarController _carController;
    private SearchingDriver _searchingDriver;
    private bool _fighting;
    private bool _couldShootBefore;

    /// <summary>
    /// A negative index means no driver is selected. The index is 0 by default, so the first
    /// shooter is current once StartFight fills _attackDriverz.
    /// </summary>
    private AttackDriverController CurrentDriver
    {
        get
        {
            if (_attackDriverIndex < 0)
            {
                return null;
            }
            return _attackDriverz[_attackDriverIndex];
        }
    }
    private UiController _ui;
    private Camera _cam;
    private MessageController _msg;
    private int _attackDriverIndex;
    private AttackDriverController[] _attackDriverz;

    /// <summary>
    /// contains all drivers, the first driver is controlling the car
    /// </summary>
    private GameObject[] _allDriverz;
    
    private AttackDriverController _previousDriver;
    private GameObject _canvas;
    
    private List<AttackZombieController> _allZombies = new List<AttackZombieController>();
    /// <summary>
    /// Rebuilt every frame in UpdateTappableZombies and read by CheckForReloadTaps, so Update must
    /// keep that call order.
    /// </summary>
    private int _totalDriverBullets;
    public Vector3 BuildingDisplacementForFight;
    public float MiniumRangeX = -20;

    public void SetAttackDriverz(AttackDriverController[] driverz)
    {
        // StartFight replaces this array with the drivers it gathers from the car.
        _attackDriverz = driverz;
    }

    public GameObject Canvas { get {
        return _canvas;
    }}

	// Use this for initialization
	private void Awake () 
	{
	    Instance = this;
        // Found once by tag here and exposed through Canvas.
        _canvas = GameObject.FindGameObjectWithTag("Canvas");
	}

	// Use this for initialization
	void Start () 
    {
        _cam = Camera.main;
        _ui = UiController.Instance;
        _msg = MessageController.Instance;
        // Swap button presses are routed to SwapDriver through this handler.
        _ui.OnButtonClicked += _ui_OnButtonClicked;
        
        _ui.SetValue(UiValueType.Bullets, string.Empty);
        _ui.SetValue(UiValueType.Weapon, string.Empty);
	}

    void Update()
    {
        // Stays idle until StartFight sets _fighting at its end, and again after StopFighting
        // clears it.
        if (!_fighting) return;
        
        UpdateIcon();
        UpdateTappableZombies();
        CheckForReloadTaps();
    }

    private void CheckForReloadTaps()
    {
        // A release of the primary mouse button or touch counts as a tap; it only posts the event
        // when every driver is out of bullets.
        bool notShot = Input.GetMouseButtonUp(0);

        if (notShot && _totalDriverBullets <= 0)
        {
            Events.Post(this, EventEnum.TapButReloadRequired);
        }
    }

    private void UpdateTappableZombies()
    {
        // Every zombie is cleared first, so only zombies in range of a driver with bullets left
        // stay tappable this frame.
        foreach (var zombie in _allZombies)
        {
            zombie.SetTappable(false);
        }

        _totalDriverBullets = 0;

        foreach (var driver in _attackDriverz)
        {
            if (driver.Bullets == 0) continue;
            if (driver == null) continue;

            var zombiesInRange = driver.GetZombiesInRange(_allZombies);
            _totalDriverBullets += driver.Bullets;
        	
            foreach (var zombie in zombiesInRange)
            {
                zombie.SetTappable(true);
            }
        }
    }

    /// <summary>
    /// bind to  OnStateChanged event
    /// </summary>
    public void Bind(StateMachine<GameState> GameFsm) {
        // GameController.Awake calls this for each IGameStateDependent. The machine is kept so
        // BackAtCar can move to FinishedAtWarehouse.
        GameFsm.Changed += GameStateChanged;
        _gameFsm = GameFsm;
    }
    
    private void GameStateChanged(GameState obj)
    {
        // Only entering Fighting starts a fight; StartFight itself ignores repeat calls while a
        // fight is running.
        if (obj == GameState.Fighting)
        {
            StartCoroutine( StartFight());
        }
    }

    private  void _ui_OnButtonClicked(ButtonEnum btn)
    {
        // Swap cycles the current driver; the Shoot button case does nothing here.
        if (btn == ButtonEnum.Swap) SwapDriver();
        if (btn == ButtonEnum.Shoot && CanShoot == true)
        {

        }
    }
    
    
    public void Prepare(GameObject car, 
                            AstarPath astar,
                            UiController ui,
                            LayerMask floor)
    {
        Car = car;
        _astar = astar;
        _uiController = ui;
        _floorLayer = floor;        
        // Cached here because StartFight calls ShowDrivers and GetDriverz on it.
        _carController = Car.GetComponent<ICarController>();

    }

    public void Shoot(AttackZombieController zombie) {

        // The shooter is picked by distance to the zombie, not by the current driver.
        var driver = GetClosestDriverToTarget(zombie.transform.position);

        // Null when no driver has the zombie in range and bullets left.
        if (driver == null) {
            Debug.LogWarning("cannot shoot, all out of range");
            return;
        }

        driver.SetTarget(zombie);
        var attackresult = driver.Attack();

        string txt = string.Empty;
        Color color = Color.grey;

        switch (attackresult.Result) {
            case AttackResultEnum.Hit:
                txt = "-" + attackresult.Damage;
                color = Color.red;
                break;
            case AttackResultEnum.Kill:
                txt = "Kill";
                color = Color.red;
                // Only a kill drops the zombie from tracking, so it stops being tappable.
                ZombieDied(zombie);
                break;
            case AttackResultEnum.Miss:
                txt = "Missed";
                break;
            case AttackResultEnum.OutOfRange:
                txt = "Out of range";
                break;
            case AttackResultEnum.Reloading:
                txt = "Reloading";
                break;
        }
    }

    /// <summary>
    /// Picks the nearest driver that has bullets and the target within its AttackRange. For
    /// example, A is 8 units away with range 10 and B is 5 away with range 4: B is out of range, so
    /// A is chosen. Returns null if no driver qualifies.
    /// </summary>
    AttackDriverController GetClosestDriverToTarget(Vector3 target)
    {
        AttackDriverController driver = null;
        float previousDistance = Mathf.Infinity;
        
        foreach (var adc in _attackDriverz)
        {
            var distance = Vector3.Distance(adc.transform.position, target);

            if (distance > adc.AttackRange) //out of range
            {
                continue;
            }
            if (adc.Bullets == 0)
            {
                continue;
            }

            if (distance < previousDistance)
            {
                previousDistance = distance;
                driver = adc;
            }
        }

        return driver;
    }

    private void UpdateIcon()
    {
        var bullets = string.Empty;

        for (int i = 0; i < CurrentDriver.Bullets; i++)
        {
            bullets += "I";
        }

        _ui.SetValue(UiValueType.Bullets, bullets);
        _ui.SetValue(UiValueType.Weapon, CurrentDriver.WeaponName);
    }

    public IEnumerator StartFight()
    {
        // Guards against a second start while a fight is already running.
        if (_fighting == false) 
        {
            Events.Post(this, EventEnum.FightStart);
            WarehouseController.ActivateColliderAndShadows(true);
            var data = AstarPath.active.astarData;
            Vector3 graphCenter = data.gridGraph.center;
            // Only the grid's z centre follows the car, so the rescan covers the warehouse next to
            // where the car stopped.
            graphCenter.z = Car.transform.position.z;
            data.gridGraph.center = graphCenter;
            transform.position = Car.transform.position;

            AstarPath.active.Scan();
            _astar.gameObject.SetActive(true);

            _carController.ShowDrivers(true, false);
            _allDriverz = _carController.GetDriverz();

            //just wait a bit to make sure racedriver jump is over            
            yield return new WaitForSeconds(0.5f);
            _allDriverz[0].GetComponentInChildren<Animator>().SetBool("Jump_b", false);
            _allDriverz[0].GetComponentInChildren<Animator>().SetFloat("Speed_f", 1);

            var difficulty = new Assets.Scripts.Controllers.FightDifficulty();

            // Shooters are every driver but the first, who is the searcher, so this holds one
            // fewer entry than _allDriverz.
            _attackDriverz = new AttackDriverController[_allDriverz.Length - 1];

            //setup drivers, from 2nd until last driver
            for (int i = 1; i < _allDriverz.Length; i++)
            {
                var adc = _allDriverz[i].GetComponent<AttackDriverController>();
                // Any shooter's death ends the fight as a loss through OnDriverDeath.
                adc.OnDeath.AddListener(OnDriverDeath);
                _attackDriverz[i - 1] = adc;
                difficulty.AddDriver(adc);
            }

            difficulty.Calculate(GameManager.Instance.SaveGame.Statistics.FightDifficulty);

            // With, say, 20 bullets in total at 1 damage and difficulty 1, FightDifficulty gives 2
            // - 0.2 = 1.8 seconds between spawns. The first spawn comes at once.
            InvokeRepeating("ZombieSpawner", 0, difficulty.ZombieSpawnInterval);
            
            // A band of two around the average, so an average of 15 spawns zombies at speeds from
            // 13 to 17.
            ZombieSpeedMinMax = new Vector2(difficulty.ZombieSpeedAvg - 2, difficulty.ZombieSpeedAvg + 2);
            ZombieHealthMinMax = new Vector2(2, difficulty.ZombieHealthMax);
            
            
            yield return new WaitForSeconds(1);
            // The first driver runs to the current block's building. Its arrival starts the search
            // timer and its return to the car ends the fight as a win.
            _searchingDriver = new SearchingDriver(_allDriverz[0],
                WarehouseController.CurrentBlock.Building.transform);
            
            _searchingDriver.OnArrivedAtWarehouse.AddListener(StartSearching);
            _searchingDriver.OnBackAtCar.AddListener(BackAtCar);
            _searchingDriver.RunToWarehouse();

            yield return new WaitForSeconds(1);
            

            // Set last, so Update does nothing for about 2.5 seconds after the fight starts.
            _fighting = true;
            yield return new WaitForSeconds(0.5f);
        }
	}
    void ZombieSpawner() {
        SpawnZombieRandom();
    }

    AttackZombieController SpawnZombieRandom()
    {
        // Tries up to about 100 random spots for one on a walkable node. After that the last spot
        // is used even if it is not walkable.
        int _deadCount = 0;

        Vector3 position = Vector3.zero;
        GraphNode node;
        bool walkAble = false;

        while (!walkAble)
        {
            // Samples a point within the spawn area's bounds; the nearest graph node decides if it
            // is walkable.
            position = ZombieSpawnArea.bounds.GetRandomPosition();
            position += new Vector3(0, 1); //spawn + 1 cuz maybe intersects with ground plane
            node = AstarPath.active.GetNearest(position).node;
            walkAble = node.Walkable;

            _deadCount++;
            if (_deadCount > 100)
            {
                Debug.LogWarning("_deadCount reached");
                break;
            }
        }

        var p = MainObjectPool.Instance.GetPool((int)CharType.AttackZombie);
        AttackZombieController controller = p.Spawn<AttackZombieController>(position);
        // Each zombie picks a target among the shooters and gets speed and health from the ranges
        // StartFight set.
        controller.SetTargetByDistance(_attackDriverz);
        controller.SetProps(ZombieSpeedMinMax, ZombieHealthMinMax);
        _allZombies.Add(controller);
        return controller;
    }
    private void ZombieDied(AttackZombieController zombie) 
    {
        Events.Post(this, Assets.EventEnum.ZombieGotShot);
        // Removed before OnZombieDied runs, so listeners already see the zombie gone from the
        // tracked list.
        _allZombies.Remove(zombie);
        OnZombieDied.Invoke();
    }
    
    void SwapDriver() {
		// Steps to the next shooter and wraps: with 3 shooters, index 2 goes to 3, which is past
		// the end, so it resets to 0.
		_attackDriverIndex++;
		if (_attackDriverIndex > _attackDriverz.Length-1) {
			_attackDriverIndex = 0;
		}
        
		OnDriverSwap.Invoke(CurrentDriver);
	}

    void OnDriverDeath(Vector3 pos) {
        // Any shooter's death ends the fight as a loss, whatever state the others are in.
        StartCoroutine( EndGame());
    }

    IEnumerator EndGame() {
        // Checking _fighting keeps several deaths from running the ending twice.
        if (_fighting) 
        {
            RemoveTapCirclesAndStopZombieSpawning();
            // The searcher is not called back to count a win.
            CancelInvoke("RunBack");
            _fighting = false;
            yield return new WaitForSeconds(1);
            // The pauses give the player a second before the screenshot and FightEnd event, and
            // another before the zombies are converted and the game-over screen shows.
            PlaySceneController.Instance.AddScreenshot(0, 2);
            Events.Post(this, EventEnum.FightEnd);
            yield return new WaitForSeconds(1);
            StopFighting();
            // A loss lowers the saved difficulty by 0.1, so the next fight spawns fewer, weaker or
            // slower zombies.
            AdjustFightDifficulty(-0.1f);
            PlaySceneController.Instance.ShowGameOver(false);
        }
    }

    void AttackEnded(bool driverDied)
    {
        Debug.Log("AttackEnded");
    }

    void StartSearching()
    {
        // The search lasts 2 times SearchDurationMultiplier seconds before RunBack sends the
        // searcher back.
        int runsPerBlock = 2;
        int runsTotalTime = runsPerBlock * GameConstants.SearchDurationMultiplier;
        SearchProgress.gameObject.SetActive(true);
        SearchProgress.StartProgress(WarehouseController.CurrentBlock.Building.transform, runsPerBlock * 2, runsTotalTime);
        Invoke("RunBack", runsTotalTime);  
    }

    /// <summary>
    /// Runs after the search timer; BackAtCar follows only once the searcher reaches the car.
    /// </summary>
    void RunBack()
    {
        _searchingDriver.RunToCar();
        SearchProgress.gameObject.SetActive(false);
    }

    void BackAtCar()
    {
        // Win path: the fight ends, drivers are hidden and the state machine moves on to
        // FinishedAtWarehouse.
        Events.Post(this, EventEnum.FightEnd);        
        RemoveTapCirclesAndStopZombieSpawning();
        StopFighting();
        _carController.ShowDrivers(false, false);
        _gameFsm.ChangeState(GameState.FinishedAtWarehouse);
        // A win raises the saved difficulty by 0.1, which makes the next fight harder.
        AdjustFightDifficulty(0.1f);
    }

    private void RemoveTapCirclesAndStopZombieSpawning()
    {
        foreach (var driver in _attackDriverz)
        {
            driver.SetTapCircleActive(false);
        }

        // Stops the repeating spawner that StartFight started.
        CancelInvoke("ZombieSpawner");
    }

    private void StopFighting()
    {
        // Run after the spawner is stopped on both ending paths; it also clears _fighting, so
        // Update stops.
        CurrentDriver.SetFocus(false);

        // Zombies are converted to the simple type rather than removed, and the tracked list is
        // then cleared.
        TransformAttackToRoadZombie();
        WarehouseController.ActivateColliderAndShadows(false);
        _fighting = false;
        _previousDriver = null;
        _allZombies.Clear();
    }

    private void AdjustFightDifficulty(float adjustment) {
        // Keeps difficulty between 0.5 and 1.5: 1.45 + 0.1 becomes 1.5, and 0.55 - 0.1 becomes
        // 0.5.
        PlaySceneController.Instance.Stats.FightDifficulty = Mathf.Clamp(PlaySceneController.Instance.Stats.FightDifficulty + adjustment, 0.5f, 1.5f);
    }

    void TransformAttackToRoadZombie()
    {
        var zom = GameObject.FindGameObjectsWithTag("AttackZombie");
        foreach (var go in zom)
        {
            // Tagged objects without a CharTransformer are left unchanged.
            if (go.Equals(null)) continue;
            CharTransformer charTransformer = go.GetComponent<CharTransformer>();
            if (charTransformer != null) {
                charTransformer.ChangeType(CharType.Simple);
            }
            
        }
    }

    void WakeUpRoadZombies()
    {
        var zom = GameObject.FindGameObjectsWithTag("Zombie");
        foreach (var go in zom)
        {
            if (go.Equals(null)) continue;

            go.GetComponent<CharTransformer>().ChangeType(CharType.AttackZombie);
        }
    }
}
