// Scene "game" and its prefabs: what the editor's scene and prefab files would hold (objects, components and the
// field values the code reads); missing art is a blank placeholder (meshes with bounds, clips with a length, sprites).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets;
using Assets._SYRILOR.Pool;
using Assets._syriLor;
using Assets._syriLor.Interfaces;
using Assets._syriLor.Text;
using Assets.Config;
using Assets.Enum;
using Assets.Scripts.Car;
using Assets.Scripts.Controllers;
using Assets.Scripts.Enum;
using Assets.Scripts.RoadSection;
using Assets.Scripts.Upgrades.Cars;
using Assets.Scripts.Upgrades.WeaponZ;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;

namespace Player
{
    /// <summary>
    /// A button's onClick call as the editor stores it (a persistent call: target and method name), so a copy
    /// made with Instantiate calls its own copy of the target. Wired when it wakes.
    /// </summary>
    public class PersistentCall : MonoBehaviour
    {
        /// <summary>
        /// The button whose onClick gets the listener.
        /// </summary>
        public Button Button;
        /// <summary>
        /// The object whose method is called; an instance copy made by Instantiate holds its own
        /// copy here.
        /// </summary>
        public Object Target;
        /// <summary>
        /// The name of a parameterless instance method on Target.
        /// </summary>
        public string Method;

        void Awake()
        {
            // Without either reference nothing is wired and no error is logged.
            if (Button == null || Target == null) return;
            var target = Target;
            // Searching with Type.EmptyTypes and both public and non-public instance flags finds
            // the parameterless overload even when the name also has overloads taking arguments.
            var method = target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null)
            {
                // A missing method is reported with the target's type name and leaves the button
                // without a listener.
                Debug.LogError("PersistentCall: " + target.GetType().Name + " has no method " + Method);
                return;
            }
            // The listener captures the target held at wake time and invokes the method with no
            // arguments.
            Button.onClick.AddListener(() => method.Invoke(target, null));
        }
    }

    public static partial class Scenes
    {
        static void BuildGame()
        {
            // Scene "game" is built entirely by GameScene.Build.
            GameScene.Build();
        }
    }

    /// <summary>The builders of scene "game" and of the prefabs it uses.</summary>
    public static class GameScene
    {
        /// <summary>The car waits here at the start; the road runs along +z, lanes are 0.5 apart in x.</summary>
        public static readonly Vector3 CarStart = new Vector3(7f, 0f, 5f);
        /// <summary>
        /// The length of each road, building and ground block along z; the repeaters step by it and
        /// road, ground and environment meshes are that long.
        /// </summary>
        public const float BlockLength = 100f;
        /// <summary>
        /// A one-lane road piece is RoadWidth wide and each extra lane adds LaneWidth, so a
        /// two-lane piece is 15 + 14 = 29 wide.
        /// </summary>
        public const float RoadWidth = 15f;
        /// <summary>
        /// LaneWidth also sizes the stop line, which spans MaxLanes lane widths plus 10.
        /// </summary>
        public const float LaneWidth = 14f;

        /// <summary>
        /// The prefab set shared by scene "game" and scene "gameover"; the Prefabs getter decides
        /// when to replace it.
        /// </summary>
        static GamePrefabs s_prefabs;

        /// <summary>
        /// The prefabs of scene "game", built once per EngineHost.Reset (Reset clears the registered resources,
        /// which is how a new build is noticed) and registered under the resource paths the code loads.
        /// </summary>
        public static GamePrefabs Prefabs
        {
            get
            {
                // GamePrefabs.Build registers every car under CarConfig.PrefabPath, so finding
                // none there means the resources were cleared and the cache is stale; the first
                // read, with the cache still null, builds too.
                if (s_prefabs == null || Resources.LoadAll<GameObject>(CarConfig.PrefabPath).Length == 0)
                {
                    s_prefabs = new GamePrefabs();
                    s_prefabs.Build();
                }
                return s_prefabs;
            }
        }

        // ------------------------------------------------------------------ the scene
        public static void Build()
        {
            // Prefabs are read first so every prefab and registered resource exists before scene
            // objects reference them.
            var p = Prefabs;

            // Lights and camera
            var sun = Scenes.Obj("Directional Light");
            sun.transform.rotation = Quaternion.Euler(50f, -30f, 0f);
            var sunLight = sun.Add<Light>();
            sunLight.type = LightType.Directional;
            sunLight.shadows = LightShadows.Soft;

            var street = Scenes.Obj("StreetLight");
            // The street light is placed relative to CarStart, at (1, 4, 17).
            street.transform.position = CarStart + new Vector3(-6f, 4f, 12f);
            street.Add<Light>().type = LightType.Point;
            street.Add<LightEffectFlickering>("ChangeIntervalRange", new Vector2(0.05f, 1f), "IntensityRange", new Vector2(5f, 8f));

            // The camera sits 7 up and 11 behind the car's start, at (7, 7, -6).
            var camGo = Scenes.MainCamera(CarStart + new Vector3(0f, 7f, -11f), 22f);
            // The edge filter is added switched off; CameraEffects receives the sun's Light.
            camGo.Add<CameraFilterPack_Edge_Golden>().enabled = false;
            camGo.Add<CameraEffects>("MainLight", sunLight);
            camGo.Add<CameraController>("SideFollowSpeed", 5f);

            Scenes.Obj("EventSystem").Add<EventSystem>();

            // Controllers root (GameController binds what is below it and below the canvas)
            var controllers = Scenes.Obj("Controllers");
            var carSpawn = Scenes.Obj("CarSpawnPoint", controllers);
            // The car spawn point is CarStart; PlaySceneController receives its transform.
            carSpawn.transform.position = CarStart;

            var gameController = Scenes.Obj("GameController", controllers).Add<GameController>();
            var prefabList = BuildPrefabList(Scenes.Obj("PrefabList", controllers), p);
            Scenes.Obj("LoadingController", controllers).Add<LoadingController>();
            var buttonController = Scenes.Obj("ButtonController", controllers).Add<ButtonController>();
            // The dialog controller is given the two dialog prefabs built by GamePrefabs.
            Scenes.Obj("DialogController", controllers).Add<DialogController>("Dialogs", new List<DialogBehaviour> { p.FirstPlayDialog, p.MainMenuDialog });
            var screenshots = Scenes.Obj("ScreenshotComposer", controllers).Add<ScreenshotComposer>("Slots", 1);
            // InstantStart's component is added near the end of Build, because it needs the intro
            // panel and Start button that exist only after BuildCanvas.
            var instantStart = Scenes.Obj("InstantStart", controllers);

            // Music and sounds
            var music = Scenes.Obj("Music", controllers);
            // Only the start music plays on awake; the other three sources are handed to
            // MusicController.
            var musicStart = MusicSource(music, "MusicStart", true);
            var musicDriving = MusicSource(music, "MusicDriving", false);
            var musicFighting = MusicSource(music, "MusicFighting", false);
            var musicGameOver = MusicSource(music, "MusicGameOver", false);
            var musicController = music.Add<MusicController>("Start", musicStart, "Driving", musicDriving, "Fighting", musicFighting, "GameOver", musicGameOver);

            var audio = Scenes.Obj("AudioController", controllers);
            // The pool and the AudioController added below use the same SoundSource prefab; ten
            // pooled sources are prepared up front.
            var soundPool = Scenes.Obj("SoundPool", audio).Add<StandardPool>("Prefab", p.SoundSource);
            audio.Add<AudioController2>("ClipConfigs", SoundConfigs(), "PrefabPool", soundPool, "PoolPrewarm", 10);
            audio.Add<AudioController>("SoundEffectPrefab", p.SoundSource);

            // FenceDamage is not handed to the EffectController; it goes to the fence's
            // BreakableFenceBehavior instead.
            var effects = Scenes.Obj("EffectController", controllers).Add<EffectController>(
                "BloodSplatterPrefab", p.BloodSplatter, "CoinPickupPrefab", p.CoinPickup, "ShinyItemPrefab", p.ShinyItem,
                "ExplosionPrefab", p.Explosion, "SmokeTrailPrefab", p.SmokeTrail, "BloodTrailPrefab", p.BloodTrail,
                "TireSmokePrefab", p.TireSmoke, "ItemPickupPrefab", p.ItemPickup, "DustTrailPrefab", p.DustTrail,
                "GravelTrailPrefab", p.GravelTrail, "ShotLinePrefab", p.ShotLine);

            // Road, buildings, obstacles and their pools
            var world = Scenes.Obj("World", controllers);
            // One collector, with distance 120 and a check every 0.5, is shared by both repeaters,
            // the obstacle placer and the character pools.
            var collector = Scenes.Obj("DistanceGarbageCollector", world).Add<DistanceGarbageCollector>("Distance", 120f, "CheckInterval", 0.5f);

            var roads = Scenes.Obj("RoadBlocks", world);
            // Index i holds the pool for roads with i + 1 lanes, drawn from RoadsPerLane[i] and
            // its two variants.
            var roadPools = new RandomPool[GameConstants.MaxLanes];
            for (int i = 0; i < roadPools.Length; i++)
                roadPools[i] = Scenes.Obj("RoadPool" + (i + 1), roads).Add<RandomPool>("Prefabs", p.RoadsPerLane[i]);
            // Road pieces (and with them the obstacle rows) start one block behind the buildings: BlockConstructor
            // leaves free the rows after a warehouse block's road piece, which then lie under its building and stop line.
            var roadRepeater = roads.Add<RoadBlockRepeater>("StartPos", new Vector3(0f, 0f, -BlockLength), "BlockDistance", new Vector3(0f, 0f, BlockLength),
                "RoadPoolPerLane", roadPools, "GarbageCollector", collector, "Lanes", 1);

            var buildings = Scenes.Obj("BuildingBlocks", world);
            var themes = new List<ThemeConfigBehaviour>();
            // Each theme gets its own object holding a building, a ground and an environment pool,
            // with a prewarm amount of 3.
            foreach (var theme in p.Themes)
            {
                var themeGo = Scenes.Obj("Theme" + theme.Name, buildings);
                themes.Add(themeGo.Add<ThemeConfigBehaviour>(
                    "BuildingPool", Scenes.Obj("BuildingPool", themeGo).Add<RandomPool>("Prefabs", theme.Buildings),
                    "GroundPool", Scenes.Obj("GroundPool", themeGo).Add<StandardPool>("Prefab", theme.Ground),
                    "EnvironmentPool", Scenes.Obj("EnvironmentPool", themeGo).Add<RandomPool>("Prefabs", theme.Environments),
                    "PrewarmAmount", 3));
            }
            // Buildings go 12 to the left of the block's x and halfway along it (z = 50), turned
            // 90 degrees about y, while the ground sits at the block's origin.
            var buildingRepeater = buildings.Add<BuildingBlockRepeater>("MinThemeDuration", 3, "MaxThemeDuration", 10,
                "Themes", themes.ToArray(), "SwapThemesByRandom", true, "StartWithRandomTheme", false,
                "SpawnPos", Vector3.zero, "BlockDistance", new Vector3(0f, 0f, BlockLength), "GarbageCollector", collector,
                "BuildingPos", new Vector3(-12f, 0f, BlockLength / 2f), "BuildingRot", new Vector3(0f, 90f, 0f),
                "GroundPos", Vector3.zero);

            var obstacles = Scenes.Obj("Obstacles", world);
            var propPool = Scenes.Obj("PropPool", obstacles).Add<RandomPool>();
            // The road zombies come from CharSimple, the same prefab PrefabList lists under
            // Zombies.
            var zombiePool = Scenes.Obj("ZombiePool", obstacles).Add<StandardPool>("Prefab", p.CharSimple);
            var placer = obstacles.Add<ObstaclePlacer>("PositionAdjustment", new Vector3(2.5f, 0f, 0f), "PropPool", propPool,
                "RepeatSpawning", false, "GarbageCollector", collector, "ZombiePool", zombiePool,
                "UnitBounds", new Vector2(5f, 5f), "RasterUnit", new Vector2(3f, 6f), "MaxDensityPerRaster", 1,
                "PlaceZombieAfterXObstacles", 2, "PrewarmAmount", 20, "PrewarmAmountZombies", 10);

            // The warehouse's stop line: an instance of the stop-line prefab, hidden until a warehouse block comes.
            var stopLine = Object.Instantiate(p.StopLine, world.transform);
            stopLine.name = "StopLine";
            stopLine.transform.position = new Vector3(GameConstants.MaxLanes * LaneWidth / 2f, 0f, -1000f);
            stopLine.SetActive(false);
            // The controller receives the CollideableProp that Prop put on the stop-line prefab,
            // with an offset of -10.
            var warehouse = Scenes.Obj("WarehouseController", world).Add<WarehouseController>(
                "StopLine", stopLine.GetComponent<CollideableProp>(), "StopLineOffset", -10f);

            // BlockConstructor ties the road and building repeaters, the obstacle placer and the
            // warehouse controller together; obstacle placement, warehouses and lane changes are
            // all switched on.
            var blocks = Scenes.Obj("BlockConstructor", world).Add<BlockConstructor>("Difficulty", 5, "MaxDifficulty", 10,
                "IncreaseDifficultyEachBlock", 2, "WarehouseEachBlock", 5, "LaneChangeEachBlock", 5, "WarehouseContr", warehouse,
                "RoadBlocks", roadRepeater, "BuildingBlocks", buildingRepeater, "Obstacles", placer,
                "PlaceObstacles", true, "PlaceWarehouses", true, "ChangeLanes", true);

            var boundaries = Scenes.Obj("DrivingBoundaries", world).Add<DrivingBoundaries>("Road", 1f);

            // The characters' pools, one per CharType in the enum's order
            var charPools = Scenes.Obj("MainObjectPool", controllers);
            var poolConfigs = new List<ObjectPoolConfig>();
            // One pool per CharType value in enum order; a type Character has no case for gets a
            // null prefab and CharPrewarm's default of 0.
            foreach (CharType type in Enum.GetValues(typeof(CharType)))
            {
                var pool = Scenes.Obj("Pool" + type, charPools).Add<StandardPool>("Prefab", p.Character(type));
                poolConfigs.Add(new ObjectPoolConfig { Pool = pool, PrewarmAmount = CharPrewarm(type) });
            }
            // MainObjectPool receives the configs in that same order along with the shared
            // collector.
            charPools.Add<MainObjectPool>("PoolConfigList", poolConfigs.ToArray(), "GarbageCollector", collector);

            // Pathfinding: switched on for the fight
            var astarGo = Scenes.Obj("AstarPath", controllers);
            var astar = astarGo.Add<AstarPath>();
            // The AstarPath object is deactivated after its component is added;
            // PlaySceneController still receives the component.
            astarGo.SetActive(false);

            var initScene = Scenes.Obj("InitSceneController", controllers).Add<InitSceneController>();

            // The canvas with the HUD, the buttons and the fight's screen parts
            var canvasGo = Scenes.Obj("Canvas", null, "Canvas");
            canvasGo.Add<RectTransform>();
            var canvas = canvasGo.Add<Canvas>();
            // BuildCanvas returns the parts other controllers need, so the fight, GameController
            // and instant start are wired after it.
            var ui = BuildCanvas(canvasGo, canvas, p, buttonController);

            // The fight: it moves to the car when a fight starts, so its spawn area comes along
            var fightGo = Scenes.Obj("FightSceneController", controllers);
            var spawnArea = Scenes.Obj("ZombieSpawnArea", fightGo);
            // The spawn area sits 22 ahead of the fight object and moves with it; its box is 24 by
            // 0.1 by 8.
            spawnArea.transform.localPosition = new Vector3(0f, 0f, 22f);
            var spawnRenderer = MeshBox(spawnArea, new Vector3(24f, 0.1f, 8f));
            // Only the renderer is passed to FightSceneController; it is disabled so the box is
            // not drawn.
            spawnRenderer.enabled = false;
            var fight = fightGo.Add<FightSceneController>("WarehouseController", warehouse, "SearchProgress", ui.SearchProgress,
                "CarTransparentMaterial", p.CarTransparentMaterial, "ZombieSpawnArea", spawnRenderer, "Visor", ui.Visor,
                "ZombieSpawnInterval", 1f, "ZombieSpeedMinMax", new Vector2(2f, 5f), "ZombieHealthMinMax", new Vector2(1f, 3f),
                "BuildingDisplacementForFight", Vector3.zero, "MiniumRangeX", -20f);

            var visorArea = Scenes.Obj("VisorArea", fightGo);
            // The visor area follows the fight object at distance 6 while looking at the spawn
            // area; the visor, built earlier with the canvas, is pointed at it on the next line.
            visorArea.Add<VisorAreaFollowTarget>("Follow", fightGo.transform, "LookAt", spawnArea.transform, "FollowDistance", 6f);
            ui.Visor.Follow = visorArea.transform;
            var fightCam = Scenes.Obj("FightCamera", fightGo);
            fightCam.transform.localPosition = new Vector3(0f, 8f, -12f);
            // The fight camera is placed 8 up and 12 behind the fight object, and both it and
            // FightCameraBehavior are added switched off.
            fightCam.Add<Camera>().enabled = false;
            fightCam.Add<FightCameraBehavior>("RotateAmount", 15f).enabled = false; // nothing in the code gives it a target

            // PlaySceneController receives every part it coordinates, plus a build-ahead distance
            // of 100, a fight delay of 1 and a game-over delay of 2.
            var play = Scenes.Obj("PlaySceneController", controllers).Add<PlaySceneController>("CarSpawnPoint", carSpawn.transform,
                "InitScene", initScene, "FightScene", fight, "Boundaries", boundaries, "Blocks", blocks, "Astar", astar,
                "Screenshots", screenshots, "Music", musicController, "BuildAheadDistance", 100f, "FightDelay", 1f, "GameOverDelay", 2f);

            // The title sign, start barrier and start zombies are created at the root, outside
            // both bound roots.
            gameController.Set("BindRootObjects", new[] { controllers, canvasGo });
            gameController.Set("OrientationChange", ui.Orientation);

            // An instant start hides the intro panel and the Start button, with a start delay of
            // 2.
            instantStart.Add<InstantStartController>(
                "HideOnInstantStart", new[] { ui.IntroPanel, ui.StartButton }, "StartDelay", 2f);

            // The start screen: things on the road fly off when Start is pressed, zombies stand in the car's way
            var sign = Scenes.Obj("TitleSign");
            sign.transform.position = CarStart + new Vector3(0f, 3f, 14f);
            MeshBox(sign, new Vector3(8f, 3f, 0.3f));
            // The sign flies up 12 and forward 4 per second once its mover is enabled, and is
            // destroyed after a delay of 3.
            Mover(sign, new Vector3(0f, 12f, 4f), 3f);
            var barrier = Scenes.Obj("StartBarrier");
            barrier.transform.position = CarStart + new Vector3(0f, 0.5f, 6f);
            MeshBox(barrier, new Vector3(6f, 1f, 0.5f));
            // The barrier flies sideways 10 and up 6 per second once enabled.
            Mover(barrier, new Vector3(10f, 6f, 0f), 3f);
            // i = 0 stands at CarStart + (-0.4, 0, 40) = (6.6, 0, 45) and i = 1 at (7.4, 0, 51),
            // one on each side of the car's line.
            for (int i = 0; i < 2; i++)
                StartZombie(i, CarStart + new Vector3(i == 0 ? -0.4f : 0.4f, 0f, 40f + 6f * i));
        }

        static int CharPrewarm(CharType type)
        {
            // Types without a case prewarm 0 objects.
            switch (type)
            {
                case CharType.AttackZombie: return 10;
                case CharType.Ragdoll: return 10;
                case CharType.Simple: return 5;
                case CharType.AttackDriver: return 2;
                default: return 0;
            }
        }

        static AudioSource MusicSource(GameObject parent, string name, bool playOnAwake)
        {
            var source = Scenes.Obj(name, parent).Add<AudioSource>();
            // Every music source loops on a clip named after the source, created with a length of
            // 120.
            source.clip = AudioClip.Create(name, 120f);
            source.loop = true;
            source.playOnAwake = playOnAwake;
            return source;
        }

        static AudioClipConfig[] SoundConfigs()
        {
            var list = new List<AudioClipConfig>();
            // Each call builds one config; clips are named by appending 1 to n, so "Coin" gets
            // Coin1, Coin2 and Coin3, each with the given length.
            Action<string, EventEnum, int, float, bool> add = (name, e, clips, length, randomPitch) =>
            {
                // Every config carries the 0.9 to 1.1 pitch range; only calls that pass true set
                // RandomizePitch.
                var config = new AudioClipConfig { Name = name, Event = e, RandomizePitch = randomPitch, PitchRange = new Vector2(0.9f, 1.1f) };
                config.Clips = Enumerable.Range(1, clips).Select(i => AudioClip.Create(name + i, length)).ToArray();
                list.Add(config);
            };
            add("Click", EventEnum.ButtonClicked, 1, 0.1f, false);
            add("Start", EventEnum.StartClicked, 1, 1f, false);
            add("Pickup", EventEnum.Pickup, 1, 0.5f, true);
            add("Coin", EventEnum.PickupCoin, 3, 0.3f, true);
            add("Invincible", EventEnum.PickupInvincible, 1, 1f, false);
            add("Rocket", EventEnum.PickupRocket, 1, 1.5f, false);
            add("Jump", EventEnum.PickupJump, 1, 1f, false);
            add("Shrink", EventEnum.PickupShrink, 1, 1f, false);
            add("HitZombie", EventEnum.ZombieHitOnRoad, 3, 0.5f, true);
            add("HitObstacle", EventEnum.HitObstacle, 3, 0.5f, true);
            add("Crash", EventEnum.CarCrashing, 1, 2f, false);
            add("Brake", EventEnum.CarBraking, 1, 1.5f, false);
            add("ScreamMale", EventEnum.DriverFlyingMale, 2, 1f, true);
            add("ScreamFemale", EventEnum.DriverFlyingFemale, 2, 1f, true);
            add("Eaten", EventEnum.DriverEatenByZombie, 1, 2f, false);
            add("Shot", EventEnum.ZombieGotShot, 3, 0.4f, true);
            add("FightStart", EventEnum.FightStart, 1, 2f, false);
            add("FightEnd", EventEnum.FightEnd, 1, 2f, false);
            add("Reload", EventEnum.TapButReloadRequired, 1, 0.5f, false);
            return list.ToArray();
        }

        /// <summary>The scene's PrefabList: every prefab the code reaches through PrefabList.Instance.</summary>
        public static PrefabList BuildPrefabList(GameObject go, GamePrefabs p)
        {
            // Roads lists only the one-lane variants; the car configs come from
            // GameManager.Instance; CollisionPropNames follows the Obstacles order, matching
            // Props; DriverImages holds one sprite per Skins entry, zombie skins included.
            return go.Add<PrefabList>(
                "Buildings", p.Themes.SelectMany(t => t.Buildings).ToArray(),
                "Roads", p.RoadsPerLane[0],
                "Zombies", new[] { p.CharSimple },
                "Props", p.Obstacles,
                "CharRagdoll", p.CharRagdoll,
                "CharSimple", p.CharSimple,
                "CharAttackDriver", p.CharAttackDriver,
                "CharAttackZombie", p.CharAttackZombie,
                "CharWaitingDriver", p.CharWaitingDriver,
                "CharRagdollDriver", p.CharRagdollDriver,
                "CharSearchDriver", p.CharSearchDriver,
                "LoadingPanel", p.LoadingPanel,
                "CarTransparentMaterial", p.CarTransparentMaterial,
                "CarMaterial", p.CarMaterial,
                "CarConfigList", GameManager.Instance.CarConfig,
                "CollisionPropNames", p.Obstacles.Select(o => o.name).ToArray(),
                "DriverImages", GamePrefabs.Skins.Select(s => Sprite.Create(s)).ToArray(),
                "CratesBySize", p.CratesBySize,
                "TapCircleZombie", p.TapCircleZombie,
                "TapCircleDriver", p.TapCircleDriver,
                "TapCircleItem", p.TapCircleItem,
                "Rocket", p.Rocket);
        }

        /// <summary>An object that flies off (AutoMoveAndRotate, off until Start is pressed) and is then destroyed.</summary>
        static void Mover(GameObject go, Vector3 unitsPerSecond, float destroyDelay)
        {
            var mover = go.Add<AutoMoveAndRotate>();
            // Movement is in world space while the 90 degrees per second spin is about the
            // object's own y axis.
            mover.moveUnitsPerSecond = new AutoMoveAndRotate.Vector3andSpace { value = unitsPerSecond, space = Space.World };
            mover.rotateDegreesPerSecond = new AutoMoveAndRotate.Vector3andSpace { value = new Vector3(0f, 90f, 0f), space = Space.Self };
            // The mover starts disabled, so nothing moves until it is enabled; MoveAndDestroy gets
            // the destroy delay.
            mover.enabled = false;
            go.Add<MoveAndDestroy>("DestroyDelay", destroyDelay);
        }

        /// <summary>A zombie standing on the road at the start; the car throws it when it drives off.</summary>
        static void StartZombie(int index, Vector3 position)
        {
            // Turned 180 degrees about y, the zombie faces -z, toward the car waiting at lower z.
            var go = Scenes.Obj("StartZombie" + (index + 1), null, "Zombie");
            go.transform.position = position;
            go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            go.Add<Animator>();
            // The zombie carries the same skin children as the pooled characters, with an empty
            // skin name in CharTransformer.
            GamePrefabs.AddSkins(go);
            go.Add<CharTransformer>("CurrentType", CharType.Simple, "Skin", "");
            // The trigger box matches CharSimple's: 0.8 by 1.8 by 0.8, centred at half height so
            // its bottom is at the feet.
            var box = go.Add<BoxCollider>();
            box.size = new Vector3(0.8f, 1.8f, 0.8f);
            box.center = new Vector3(0f, 0.9f, 0f);
            box.isTrigger = true;
            go.Add<ZombieCarHitBehavior>("ExplosionForce", 500f, "ExplosionRadius", 3f, "UpwardsModifier", 2f);
            go.Add<LeanSpawnRandomSkin>();
        }

        // ------------------------------------------------------------------ the canvas
        public class CanvasParts
        {
            /// <summary>
            /// What Build needs back from BuildCanvas to wire the fight, GameController and instant
            /// start.
            /// </summary>
            public SearchProgress SearchProgress;
            public VisorRandomBehaviour Visor;
            public OrientationChangeBehaviour Orientation;
            public GameObject IntroPanel;
            public GameObject StartButton;
        }

        static CanvasParts BuildCanvas(GameObject canvasGo, Canvas canvas, GamePrefabs p, ButtonController buttonController)
        {
            var parts = new CanvasParts();
            var uiController = canvasGo.Add<UiController>("Canvas", canvas);
            // Orientation is checked every 0.2.
            parts.Orientation = canvasGo.Add<OrientationChangeBehaviour>("CheckInterval", 0.2f);

            // Start screen: the intro text and the Start button
            var intro = Ui.Panel("IntroPanel", canvasGo);
            // Only the start flag is set, so the intro panel shows on the start screen alone.
            Visibility(intro, start: true);
            var introText = Ui.Tmp("IntroText", intro, "The dead walk the roads. Your car is the last way out.");
            // The typewriter effect is added switched off.
            introText.gameObject.Add<TypeWriterEffect>("LetterDelay", 0.03f).enabled = false;
            var startButton = Ui.Button("Start", canvasGo, uiController, "ClickStart");
            Visibility(startButton.gameObject, start: true);
            // EndDemo is made without a target because IntroText does not exist yet; its
            // PersistentCall is added once IntroText is on the intro text.
            var endDemo = Ui.Button("EndDemo", intro, null, null);
            endDemo.gameObject.SetActive(false);
            introText.gameObject.Add<IntroText>("AddTextOnDemo", "This is the demo: drive as far as you can.",
                "AddTextOnRelease", "Drive, pick up coins, stop at the warehouses and search them for supplies.",
                "DemoOverText", "The demo is over.", "Panel", intro, "StartButton", startButton, "EndDemoButton", endDemo);
            endDemo.gameObject.Add<PersistentCall>("Button", endDemo, "Target", introText.GetComponent<IntroText>(), "Method", "EndDemo");
            parts.IntroPanel = intro;
            parts.StartButton = startButton.gameObject;

            // The in-game menu button
            var menu = Ui.Button("Menu", canvasGo, buttonController, "OnClickMenu");
            // The menu button shows on the start screen and while accelerating, driving, fighting
            // or stopped, but not while crashing, in the menu or on game over.
            Visibility(menu.gameObject, start: true, accelerating: true, driving: true, fighting: true, stopped: true);

            // The run's HUD: one element per UiValueType, its text named as the value
            var hud = Ui.Panel("HUD", canvasGo);
            // The HUD shows in every run state from accelerating to crashing, but not on the start
            // screen, in the menu or on game over.
            Visibility(hud, accelerating: true, driving: true, fighting: true, stopped: true, crashing: true);
            var fightHud = Ui.Panel("FightHUD", canvasGo);
            Visibility(fightHud, fighting: true);
            var flash = Sprite.Create("HudFlash");
            var elements = new List<FrequentUpdateTextElement>();
            // One element per UiValueType; Bullets and Weapon go under FightHUD, which shows only
            // while fighting, and the rest under HUD; the text object is named exactly as the
            // value, such as "Credits" inside "CreditsBox".
            foreach (UiValueType type in Enum.GetValues(typeof(UiValueType)))
            {
                bool fightValue = type == UiValueType.Bullets || type == UiValueType.Weapon;
                var box = Ui.Panel(type + "Box", fightValue ? fightHud : hud);
                var background = box.Add<Image>();
                background.sprite = Sprite.Create(type + "Background");
                // Distance's format appends " m"; every other value shows alone.
                var text = Ui.Tmp(type.ToString(), box, type == UiValueType.Distance ? "{0} m" : "{0}");
                elements.Add(new FrequentUpdateTextElement
                {
                    UiElement = text.gameObject,
                    Background = background,
                    ValueType = type,
                    FlashOnUpdate = type == UiValueType.Credits || type == UiValueType.Health,
                    BackgroundFlashSprite = flash,
                });
            }
            // The element array is assigned directly on the UiController rather than through Add's
            // name and value pairs.
            uiController.FrequentUpdateElements = elements.ToArray();

            // Lane buttons (held down and let go) and the fight's Swap button
            var left = Ui.Panel("Left", canvasGo);
            left.Add<Image>();
            left.Add<UiButtonBehavior>("ButtonType", ButtonEnum.Left);
            Visibility(left, accelerating: true, driving: true);
            var right = Ui.Panel("Right", canvasGo);
            right.Add<Image>();
            right.Add<UiButtonBehavior>("ButtonType", ButtonEnum.Right);
            Visibility(right, accelerating: true, driving: true);
            var swap = Ui.Panel("Swap", fightHud);
            swap.Add<Image>();
            swap.Add<UiButtonBehavior>("ButtonType", ButtonEnum.Swap);

            // The search's progress boxes and the visor over the fight
            var search = Ui.Panel("SearchProgress", canvasGo);
            // Six progress boxes, each with its normal sprite on the Image and an active sprite
            // for SearchProgressBox.
            for (int i = 0; i < 6; i++)
            {
                var boxGo = Ui.Panel("SearchProgressBox" + (i + 1), search);
                boxGo.Add<Image>().sprite = Sprite.Create("SearchBox");
                boxGo.Add<SearchProgressBox>("ActiveSprite", Sprite.Create("SearchBoxActive"), "ActiveLerp", 0.5f);
            }
            parts.SearchProgress = search.Add<SearchProgress>("TargetOffset", new Vector3(0f, 5f, 0f));
            // The search panel is deactivated after SearchProgress is added; FightSceneController
            // receives that component.
            search.SetActive(false);
            var visor = Ui.Panel("Visor", fightHud);
            visor.Add<Image>();
            // The visor moves within a 4 by 2 by 4 box around zero; its Follow target is set later
            // in Build, once the visor area exists.
            parts.Visor = visor.Add<VisorRandomBehaviour>("FollowAdjust", Vector3.zero, "MovementArea", new Bounds(Vector3.zero, new Vector3(4f, 2f, 4f)),
                "ChangeTargetInterval", 1f, "MovementSpeed", 200f);

            // Floating messages
            var messages = Ui.Panel("Messages", canvasGo);
            // At most 3 floating messages, using the Message prefab, with an interval of 1, a
            // speed of 30 and a lifetime of 3.
            messages.Add<MessageController>("MessagePrefab", p.Message, "MsgInterval", 1f, "MsgSpeed", 30f, "MaxMessages", 3, "MsgLifetime", 3f);

            // Frames per second and the game state
            var fps = Ui.Panel("FPS", canvasGo);
            // HUDFPS gets a legacy Text on the same object.
            fps.Add<Text>();
            fps.Add<HUDFPS>();
            return parts;
        }

        static void Visibility(GameObject go, bool start = false, bool accelerating = false, bool driving = false, bool fighting = false,
            bool stopped = false, bool crashing = false, bool menu = false)
        {
            // Every flag defaults to false and GameOver is passed false in every call, so no
            // element built here shows on game over.
            go.Add<UiElementVisibility>("StartScreen", start, "Accelerating", accelerating, "Driving", driving, "Fighting", fighting,
                "StoppedAtWarehouse", stopped, "Crashing", crashing, "Menu", menu, "GameOver", false);
        }

        // ------------------------------------------------------------------ small builders
        public static MeshRenderer MeshBox(GameObject go, Vector3 size, Vector3 center = default(Vector3))
        {
            // The mesh carries only a name and bounds centred at center; every renderer gets the
            // shared placeholder material unless the caller replaces it, as BuildCar does with
            // CarMaterial.
            go.Add<MeshFilter>().sharedMesh = new Mesh(go.name, new Bounds(center, size));
            var renderer = go.Add<MeshRenderer>();
            renderer.sharedMaterial = GamePrefabs.Material;
            return renderer;
        }

        /// <summary>UI builders: objects with a RectTransform, texts, images and buttons.</summary>
        public static class Ui
        {
            public static GameObject Panel(string name, GameObject parent)
            {
                var go = Scenes.Obj(name, parent);
                // Each UI object gets a RectTransform and a CanvasRenderer before any graphic is
                // added.
                go.Add<RectTransform>();
                go.Add<CanvasRenderer>();
                return go;
            }

            public static TextMeshProUGUI Tmp(string name, GameObject parent, string text)
            {
                var t = Panel(name, parent).Add<TextMeshProUGUI>();
                // The text starts as given, which for HUD and counter texts is a format string.
                t.text = text;
                return t;
            }

            /// <summary>A button whose onClick calls target's method (when given).</summary>
            public static UnityEngine.UI.Button Button(string name, GameObject parent, Object target, string method)
            {
                var go = Panel(name, parent);
                go.Add<Image>();
                var button = go.Add<UnityEngine.UI.Button>();
                // Without a target no PersistentCall is added, so callers that need a later
                // target, like EndDemo and WatchVideo, add one themselves.
                if (target != null)
                    go.Add<PersistentCall>("Button", button, "Target", target, "Method", method);
                return button;
            }
        }
    }

    /// <summary>The prefabs of scene "game".</summary>
    public class GamePrefabs
    {
        /// <summary>
        /// One material shared by every MeshBox renderer and every skin.
        /// </summary>
        public static readonly Material Material = new Material("Placeholder");

        /// <summary>The skins every character carries: one per Driver, then the zombies'.</summary>
        public static readonly string[] Skins = Enum.GetNames(typeof(Driver))
            .Concat(new[] { "SA_Char_Zombie_Business", "SA_Char_Zombie_Cop", "SA_Char_Zombie_Worker", "SA_Char_Zombie_Nurse" }).ToArray();

        public class Theme
        {
            /// <summary>
            /// Used as a suffix in the theme's object name, "Theme" plus Name.
            /// </summary>
            public string Name;
            public GameObject[] Buildings;
            public GameObject Ground;
            public GameObject[] Environments;
        }

        public Material CarMaterial, CarTransparentMaterial;
        /// <summary>
        /// Filled in Build with one prefab per Car value, keyed by its id.
        /// </summary>
        public Dictionary<Car, GameObject> Cars = new Dictionary<Car, GameObject>();
        public GameObject CharAttackDriver, CharAttackZombie, CharRagdoll, CharSimple, CharWaitingDriver, CharRagdollDriver, CharSearchDriver;
        /// <summary>
        /// RoadsPerLane[i] holds the two road variants for i + 1 lanes.
        /// </summary>
        public GameObject[][] RoadsPerLane;
        public List<Theme> Themes = new List<Theme>();
        public GameObject[] Obstacles;
        public GameObject StopLine, Rocket;
        public GameObject BloodSplatter, CoinPickup, ShinyItem, Explosion, SmokeTrail, BloodTrail, TireSmoke, ItemPickup, DustTrail, GravelTrail, ShotLine, FenceDamage;
        public GameObject SoundSource;
        public GameObject TapCircleZombie, TapCircleDriver, TapCircleItem;
        public GameObject LoadingPanel;
        public UiMessageBehaviour Message;
        public DialogBehaviour FirstPlayDialog, MainMenuDialog;
        public GameObject[] CratesBySize;

        public GameObject Character(CharType type)
        {
            // Types without a case give null; the RagdollDriver prefab is reached through
            // PrefabList's CharRagdollDriver instead.
            switch (type)
            {
                case CharType.AttackDriver: return CharAttackDriver;
                case CharType.AttackZombie: return CharAttackZombie;
                case CharType.Ragdoll: return CharRagdoll;
                case CharType.Simple: return CharSimple;
                case CharType.WaitingDriver: return CharWaitingDriver;
                case CharType.SearchDriver: return CharSearchDriver;
            }
            return null;
        }

        public void Build()
        {
            CarMaterial = new Material("Car");
            CarTransparentMaterial = new Material("CarTransparent");

            // Effects are built before obstacles because the fence takes FenceDamage's particle
            // system.
            BuildEffects();
            BuildCharacters();
            foreach (Car id in Enum.GetValues(typeof(Car)))
            {
                Cars[id] = BuildCar(id);
                // Registering each car under CarConfig.PrefabPath is also what the Prefabs getter
                // checks to tell that a reset cleared the resources.
                EngineHost.RegisterResource(CarConfig.PrefabPath, Cars[id]);
            }
            BuildRoads();
            BuildObstacles();
            foreach (var o in Obstacles)
                EngineHost.RegisterResource("Obstacles", o);
            BuildUi();
            // One crate per ChestSize name, named "Crate" plus that name, each a unit box.
            CratesBySize = Enum.GetNames(typeof(Assets.Scripts.Rewards.ChestSize)).Select(size =>
            {
                var crate = Scenes.Prefab("Crate" + size);
                GameScene.MeshBox(crate, Vector3.one);
                return crate;
            }).ToArray();
        }

        /// <summary>A child of a prefab (parented first, so it is an asset before it gets components).</summary>
        static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            var go = Scenes.Obj(name, parent);
            go.transform.localPosition = localPosition;
            return go;
        }

        static ParticleSystem Particles(GameObject go)
        {
            var ps = go.Add<ParticleSystem>();
            // Particle systems made here wait to be played; only the rocket's exhaust switches
            // play on awake back on.
            ps.playOnAwake = false;
            return ps;
        }

        // ---- effects and sounds
        GameObject Effect(string name, float lifetime)
        {
            var go = Scenes.Prefab(name);
            Particles(go);
            // A lifetime of 0, as for TireSmoke and GravelTrail, skips LeanLimitedLifetimeObject,
            // so those effects get no limited lifetime.
            if (lifetime > 0f)
                go.Add<LeanLimitedLifetimeObject>("Lifetime", lifetime);
            return go;
        }

        void BuildEffects()
        {
            BloodSplatter = Effect("BloodSplatter", 2f);
            CoinPickup = Effect("CoinPickup", 1.5f);
            ShinyItem = Effect("ShinyItem", 2f);
            Explosion = Effect("Explosion", 3f);
            SmokeTrail = Effect("SmokeTrail", 3f);
            BloodTrail = Effect("BloodTrail", 3f);
            TireSmoke = Effect("TireSmoke", 0f);
            ItemPickup = Effect("ItemPickup", 1.5f);
            DustTrail = Effect("DustTrail", 4f);
            GravelTrail = Effect("GravelTrail", 0f);
            FenceDamage = Effect("FenceDamage", 2f);
            ShotLine = Scenes.Prefab("ShotLine");
            ShotLine.Add<LineRenderer>();
            // The shot line is a LineRenderer of width 0.1 with a lifetime of 0.15.
            ShotLine.Add<ShotLineBehaviour>("Width", 0.1f, "Lifetime", 0.15f);

            SoundSource = Scenes.Prefab("SoundSource");
            SoundSource.Add<AudioSource>().playOnAwake = false;
            // The sound source prefab does not play on awake and carries AudioClipPoolObject for
            // the pools that use it.
            SoundSource.Add<AudioClipPoolObject>();

            Rocket = Scenes.Prefab("Rocket");
            GameScene.MeshBox(Rocket, new Vector3(0.3f, 0.3f, 1.2f));
            // The exhaust sits 0.7 behind the rocket's centre and plays on awake.
            Particles(Child(Rocket, "Exhaust", new Vector3(0f, 0f, -0.7f))).playOnAwake = true;
            var fly = Rocket.Add<AutoMoveAndRotate>();
            // The rocket moves 80 units per second along world +z while spinning a full turn per
            // second about its own z; unlike Mover's, this AutoMoveAndRotate stays enabled.
            fly.moveUnitsPerSecond = new AutoMoveAndRotate.Vector3andSpace { value = new Vector3(0f, 0f, 80f), space = Space.World };
            fly.rotateDegreesPerSecond = new AutoMoveAndRotate.Vector3andSpace { value = new Vector3(0f, 0f, 360f), space = Space.Self };
        }

        // ---- characters
        /// <summary>Every skin as a child with a SkinnedMeshRenderer, named as the skin.</summary>
        public static void AddSkins(GameObject go)
        {
            foreach (var skin in Skins)
            {
                var child = Scenes.Obj(skin, go);
                var smr = child.Add<SkinnedMeshRenderer>();
                smr.sharedMaterial = Material;
                // The bounds are centred 0.9 up and 1.8 tall, so each skin stands on the object's
                // origin.
                smr.sharedMesh = new Mesh(skin, new Bounds(new Vector3(0f, 0.9f, 0f), new Vector3(0.6f, 1.8f, 0.4f)));
            }
        }

        static GameObject CharacterBase(string name, CharType type, string tag = null)
        {
            var go = Scenes.Prefab(name);
            // Only AttackZombie and Zombie get a tag; CharAttackDriver's target search looks for
            // the AttackZombie tag.
            if (tag != null) go.tag = tag;
            go.Add<Animator>();
            AddSkins(go);
            go.Add<CharTransformer>("CurrentType", type, "Skin", "");
            return go;
        }

        static void Walker(GameObject go, bool spawnBlood)
        {
            // The CharacterController's centre at 0.9 matches half the skins' height.
            go.Add<CharacterController>().center = new Vector3(0f, 0.9f, 0f);
            go.Add<ImpactReceiver>("SpawnBlood", spawnBlood);
        }

        void BuildCharacters()
        {
            // The driver waiting beside the car at the start
            CharWaitingDriver = CharacterBase("WaitingDriver", CharType.WaitingDriver);
            CharWaitingDriver.Add<JumpBehaviour>("JumpHeight", 1.5f, "JumpDuration", 0.5f);
            CharWaitingDriver.Add<CharacterController>().center = new Vector3(0f, 0.9f, 0f);
            // Male drivers pick from six idles and female drivers from four, with two short
            // animations each of duration 1; UseRandomSkin is off.
            CharWaitingDriver.Add<RandomWaitingDriverAnimation>(
                "IdleTypesMale", new[] { DriverAnimation.Idle, DriverAnimation.CrossedArms, DriverAnimation.HandOnHips, DriverAnimation.CheckWatch, DriverAnimation.Smoking, DriverAnimation.LeaningAgainstWall },
                "IdleTypesFemale", new[] { DriverAnimation.Idle, DriverAnimation.CrossedArms, DriverAnimation.HandOnHips, DriverAnimation.CheckWatch },
                "ShortTypesMale", new[] { DriverAnimation.Salute, DriverAnimation.WipeMouth },
                "ShortTypesFemale", new[] { DriverAnimation.SexyDance, DriverAnimation.WipeMouth },
                "ShortDuration", 1f, "UseRandomSkin", false);

            // The searcher of a fight
            CharSearchDriver = CharacterBase("SearchDriver", CharType.SearchDriver);
            CharSearchDriver.Add<JumpBehaviour>("JumpHeight", 1.5f, "JumpDuration", 0.5f);
            // The searcher jumps like the other drivers and moves to its target at speed 6.
            CharSearchDriver.Add<MoveToTarget>("Speed", 6f);

            // The fighter with every weapon (the one named by its start weapon shows)
            CharAttackDriver = CharacterBase("AttackDriver", CharType.AttackDriver);
            CharAttackDriver.Add<JumpBehaviour>("JumpHeight", 1.5f, "JumpDuration", 0.5f);
            Walker(CharAttackDriver, true);
            CharAttackDriver.Add<DamageBehavior>("Health", 3f);
            var reload = Child(CharAttackDriver, "ReloadSound", Vector3.zero).Add<AudioSource>();
            reload.clip = AudioClip.Create("Reload", 1f);
            reload.playOnAwake = false;
            var range = Child(CharAttackDriver, "WeaponRange", Vector3.zero);
            // The weapon range box is both not drawn and inactive.
            GameScene.MeshBox(range, new Vector3(2f, 0.05f, 2f)).enabled = false;
            range.SetActive(false);
            CharAttackDriver.Add<WeaponAttackBehaviour>("ReloadAudio", reload, "WeaponRange", range.transform, "ShootDuration", 0.3f);
            // Targets are picked by the tag "AttackZombie", which CharAttackZombie gets below,
            // every 0.5.
            CharAttackDriver.Add<TargetSelectBehavior>("SelectTargetByTag", "AttackZombie", "SearchTargetInterval", 0.5f);
            var line = Child(CharAttackDriver, "TargetLine", Vector3.zero).Add<LineRenderer>();
            // StartWeapon is the pistol's enum name, the same name BuildWeapon gives the pistol's
            // child under Hand, so the two must stay in step.
            var attack = CharAttackDriver.Add<AttackDriverController>("TargetLine", line, "StartWeapon", Weapon.SA_Wep_Pistol.ToString(), "TargetLineYAdjustment", new Vector3(0f, 1f, 0f));
            // Repairing is added switched off.
            CharAttackDriver.Add<RepairBehavior>("RepairSpeed", 1f, "RepairAmount", 1f, "ShootDuration", 0.2f).enabled = false;
            var icons = Child(CharAttackDriver, "StatusIcons", new Vector3(0f, 2.2f, 0f));
            icons.Add<LookAtCamera>();
            var repairIcon = Child(icons, "RepairIcon", Vector3.zero);
            var fightIcon = Child(icons, "FightIcon", Vector3.zero);
            GameScene.MeshBox(repairIcon, new Vector3(0.4f, 0.4f, 0f));
            GameScene.MeshBox(fightIcon, new Vector3(0.4f, 0.4f, 0f));
            // The repair icon starts hidden while the fight icon stays active.
            repairIcon.SetActive(false);
            CharAttackDriver.Add<StatusBehavior>("RepairIcon", repairIcon, "FightIcon", fightIcon);
            // A UI Button inside the character prefab, made without a target; its controller gets
            // two bullet texts and a profile image, aligned left.
            var driverButton = GameScene.Ui.Button("DriverButton", CharAttackDriver, null, null).gameObject;
            driverButton.Add<AttackDriverButtonController>("AttackDriver", attack, "TextMeshLeft", GameScene.Ui.Tmp("BulletsLeft", driverButton, ""),
                "TextMeshRight", GameScene.Ui.Tmp("BulletsRight", driverButton, ""), "ProfileImg", GameScene.Ui.Panel("Profile", driverButton).Add<Image>(), "AlignLeft", true);
            // The hand is 0.3 right, 1.2 up and 0.3 forward; every Weapon value gets an inactive
            // child there.
            var hand = Child(CharAttackDriver, "Hand", new Vector3(0.3f, 1.2f, 0.3f));
            foreach (Weapon weapon in Enum.GetValues(typeof(Weapon)))
                BuildWeapon(hand, weapon);

            // The zombie of a fight
            CharAttackZombie = CharacterBase("AttackZombie", CharType.AttackZombie, "AttackZombie");
            Walker(CharAttackZombie, true);
            CharAttackZombie.Add<DamageBehavior>("Health", 2f);
            CharAttackZombie.Add<UnarmedAttackBehaviour>("AttackDamage", 1f, "AttackSpeed", 1.5f, "AttackRange", 1.5f);
            // AIPath's field is passed as lowercase "speed", with 3.
            CharAttackZombie.Add<Pathfinding.AIPath>("speed", 3f);
            CharAttackZombie.Add<AttackZombieController>();

            // The zombie on the road: an obstacle the car throws as a ragdoll
            CharSimple = CharacterBase("Zombie", CharType.Simple, "Zombie");
            var zombieBox = CharSimple.Add<BoxCollider>();
            zombieBox.size = new Vector3(0.8f, 1.8f, 0.8f);
            zombieBox.center = new Vector3(0f, 0.9f, 0f);
            // The road zombie is a trigger box, not a CharacterController, so it is handled as a
            // prop.
            zombieBox.isTrigger = true;
            // As a CollideableProp of type Zombie with effect Ragdoll, size 1 and damage 0.5, it
            // may be rotated at random.
            CharSimple.Add<CollideableProp>("CollisionType", CollideableProp.CollisionTypeEnum.Zombie,
                "CollisionEffect", CollideableProp.CollisionEffectEnum.Ragdoll, "Size", 1, "CollisionDamage", 0.5f, "RandomRotationAllowed", true);

            // Both ragdolls share one builder; only the driver's gets despawning by distance.
            CharRagdoll = Ragdoll("Ragdoll", false);
            CharRagdollDriver = Ragdoll("RagdollDriver", true);
        }

        static GameObject Ragdoll(string name, bool leanPooled)
        {
            var go = CharacterBase(name, CharType.Ragdoll);
            // The Animator is disabled on the ragdoll.
            go.Add<Animator>().enabled = false;
            // The hips carry the ragdoll's only Rigidbody, mass 3, and box collider; head and legs
            // are empty children placed relative to the hips.
            var hips = Child(go, "Hips", new Vector3(0f, 0.9f, 0f));
            var rb = hips.Add<Rigidbody>();
            rb.mass = 3f;
            var box = hips.Add<BoxCollider>();
            box.size = new Vector3(0.5f, 0.8f, 0.3f);
            Child(hips, "Head", new Vector3(0f, 0.7f, 0f));
            Child(hips, "LeftLeg", new Vector3(-0.15f, -0.5f, 0f));
            Child(hips, "RightLeg", new Vector3(0.15f, -0.5f, 0f));
            go.Add<RagdollDisappear>("Delay", 3f, "Speed", 0.5f);
            // The hips are handed to LeanPooledObject as CharToReset, with Reset off.
            go.Add<LeanPooledObject>("CharToReset", hips, "Reset", false);
            if (leanPooled)
                go.Add<LeanDespawnOutOfRange>("DespawnDistance", 40);
            return go;
        }

        struct WeaponStats
        {
            public float Damage, Speed, Range, Reload;
            public int Bullets;
            public WeaponAnimation Type;
            public Bullet Bullet;
        }

        static WeaponStats Stats(Weapon weapon)
        {
            switch (weapon)
            {
                // W's arguments are damage, speed, range, reload, bullets, animation and bullet
                // type, in that order.
                case Weapon.SA_Wep_Pistol: return W(1f, 1f, 12f, 1.5f, 6, WeaponAnimation.Handgun, Bullet.Standard);
                case Weapon.SA_Wep_DesertEagle: return W(2f, 0.8f, 14f, 2f, 5, WeaponAnimation.Handgun, Bullet.Big);
                case Weapon.SA_Wep_RevolverA: return W(1.5f, 0.8f, 12f, 2.5f, 6, WeaponAnimation.Handgun, Bullet.Standard);
                case Weapon.SA_Wep_RevolverB: return W(2f, 0.7f, 14f, 2.5f, 6, WeaponAnimation.Handgun, Bullet.Big);
                case Weapon.SA_Wep_Nailgun: return W(0.5f, 2f, 8f, 1.5f, 12, WeaponAnimation.Handgun, Bullet.Small);
                case Weapon.SA_Wep_USP45Pistol: return W(1.2f, 1.2f, 13f, 1.5f, 8, WeaponAnimation.Handgun, Bullet.Standard);
                case Weapon.SA_Wep_TMPSMG: return W(0.6f, 3f, 10f, 2f, 20, WeaponAnimation.Submachine, Bullet.Small);
                case Weapon.SA_Wep_AssaultRifle01: return W(1f, 2.5f, 18f, 2.5f, 25, WeaponAnimation.Automatic, Bullet.Standard);
                case Weapon.SA_Wep_AssaultRifle02: return W(1.2f, 2.5f, 18f, 2.5f, 30, WeaponAnimation.Automatic2, Bullet.Standard);
                case Weapon.SA_Wep_Rifle01: return W(3f, 0.6f, 25f, 3f, 5, WeaponAnimation.Rifle, Bullet.Big);
                case Weapon.SA_Wep_Rifle02: return W(3.5f, 0.6f, 28f, 3f, 5, WeaponAnimation.Rifle2, Bullet.Big);
                case Weapon.SA_Wep_DoublebarrelShotgun: return W(3f, 0.8f, 8f, 2.5f, 2, WeaponAnimation.Shotgun, Bullet.Shotgun);
                case Weapon.SA_Wep_SawnOffShotgun: return W(2.5f, 0.8f, 6f, 2f, 2, WeaponAnimation.Shotgun, Bullet.Shotgun);
                case Weapon.SA_Wep_Shotgun: return W(2.5f, 1f, 10f, 3f, 6, WeaponAnimation.Shotgun, Bullet.Shotgun);
                // Any Weapon not listed falls to this default: 60 bullets, MiniGun animation.
                default: return W(0.8f, 6f, 15f, 4f, 60, WeaponAnimation.MiniGun, Bullet.Standard);
            }
        }

        static WeaponStats W(float damage, float speed, float range, float reload, int bullets, WeaponAnimation type, Bullet bullet)
        {
            return new WeaponStats { Damage = damage, Speed = speed, Range = range, Reload = reload, Bullets = bullets, Type = type, Bullet = bullet };
        }

        static void BuildWeapon(GameObject hand, Weapon weapon)
        {
            var s = Stats(weapon);
            // The child is named by the weapon's enum name, which AttackDriverController's
            // StartWeapon matches.
            var go = Child(hand, weapon.ToString(), Vector3.zero);
            GameScene.MeshBox(go, new Vector3(0.1f, 0.2f, 0.5f));
            var shot = go.Add<AudioSource>();
            shot.clip = AudioClip.Create(weapon + "Shot", 0.4f);
            shot.playOnAwake = false;
            var flash = Particles(Child(go, "MuzzleFlash", new Vector3(0f, 0f, 0.3f)));
            // Three upgrade steps from the base stats; for the pistol (damage 1, speed 1, range
            // 12, reload 1.5, 6 bullets) they give +0.25 damage and +1 bullet, then +2.4 range and
            // -0.3 reload, then +0.25 speed and +0.25 damage.
            go.Add<WeaponUpgradeList>("Configs", new[]
            {
                new WeaponUpgradeConfig { AttackDamage = s.Damage * 0.25f, Bullets = Math.Max(1, s.Bullets / 4) },
                new WeaponUpgradeConfig { AttackRange = s.Range * 0.2f, ReloadSpeed = -s.Reload * 0.2f },
                new WeaponUpgradeConfig { AttackSpeed = s.Speed * 0.25f, AttackDamage = s.Damage * 0.25f },
            });
            go.Add<WeaponBehavior>("AttackDamage", s.Damage, "AttackSpeed", s.Speed, "AttackRange", s.Range, "ReloadSpeed", s.Reload,
                "Bullets", s.Bullets, "WeaponType", s.Type, "BulletType", s.Bullet, "ShotSound", shot, "MuzzleFlash", flash);
            // Each weapon is deactivated after its components are added.
            go.SetActive(false);
        }

        // ---- cars
        struct CarStats
        {
            public float TopSpeed, Accelleration, Health, OneInputPer;
            public Vector3 Size;
        }

        static CarStats Stats(Car car)
        {
            switch (car)
            {
                // C's arguments are top speed, acceleration, health, one-input-per and size, in
                // that order.
                case Car.SA_Veh_ClassicCar: return C(100f, 10f, 10f, 0.25f, new Vector3(2f, 1.5f, 4.4f));
                case Car.SA_Veh_ClassicCarA: return C(105f, 10.5f, 12f, 0.24f, new Vector3(2f, 1.5f, 4.4f));
                case Car.SA_Veh_MuscleCar: return C(115f, 12f, 10f, 0.22f, new Vector3(2f, 1.3f, 4.6f));
                case Car.SA_Veh_MuscleCarA: return C(120f, 12.5f, 12f, 0.21f, new Vector3(2f, 1.3f, 4.6f));
                case Car.SA_Veh_Rv: return C(95f, 8f, 16f, 0.28f, new Vector3(2.4f, 2.8f, 6.5f));
                case Car.SA_Veh_RvA: return C(100f, 8.5f, 18f, 0.27f, new Vector3(2.4f, 2.8f, 6.5f));
                case Car.SA_Veh_Schoolbus: return C(90f, 7f, 22f, 0.3f, new Vector3(2.6f, 3f, 9f));
                // Any Car not listed falls to this default.
                default: return C(110f, 11f, 15f, 0.24f, new Vector3(2.2f, 2f, 5f));
            }
        }

        static CarStats C(float topSpeed, float accelleration, float health, float oneInputPer, Vector3 size)
        {
            return new CarStats { TopSpeed = topSpeed, Accelleration = accelleration, Health = health, OneInputPer = oneInputPer, Size = size };
        }

        /// <summary>The drivers' places beside the car, as offsets from it (the first is the searcher's).</summary>
        static readonly Vector3[] SpawnPoints =
        {
            new Vector3(-2.5f, 0f, 1.5f), new Vector3(2.5f, 0f, 1.5f), new Vector3(-2.5f, 0f, -1f), new Vector3(2.5f, 0f, -1f),
            new Vector3(-2.5f, 0f, -3.5f), new Vector3(2.5f, 0f, -3.5f), new Vector3(-1f, 0f, -6f), new Vector3(1f, 0f, -6f),
        };

        GameObject BuildCar(Car id)
        {
            var s = Stats(id);
            var config = GameManager.Instance.CarConfig.items.FirstOrDefault(c => c.Id == id);
            // Seats come from the config's Seats when above 0, else 4, clamped to 2 up to the 8
            // spawn points; Seats 10 gives 8, Seats 1 gives 2, no config gives 4.
            int seats = Math.Max(2, Math.Min(SpawnPoints.Length, config != null && config.Seats > 0 ? config.Seats : 4));

            var car = Scenes.Prefab(id.ToString());
            // Each car prefab is named by its Car value and tagged "Car".
            car.tag = "Car";
            var body = Child(car, "Body", Vector3.zero);
            // The body is lifted by half its height so it rests on y = 0, and uses CarMaterial
            // instead of the placeholder.
            GameScene.MeshBox(body, s.Size, new Vector3(0f, s.Size.y / 2f, 0f)).sharedMaterial = CarMaterial;
            body.Add<Animator>();
            var shield = Child(car, "Shield", new Vector3(0f, s.Size.y / 2f, 0f));
            // The shield is 1.3 times the car's size, centred at half height.
            GameScene.MeshBox(shield, s.Size * 1.3f);
            // Engine smoke sits at 0.6 of the height and 0.4 of the length forward.
            var smoke = Particles(Child(car, "EngineSmoke", new Vector3(0f, s.Size.y * 0.6f, s.Size.z * 0.4f)));

            var spawnRoot = Child(car, "DriverSpawnPoints", Vector3.zero);
            // Only the first seats entries of SpawnPoints are used, named SpawnPoint1 onward.
            for (int i = 0; i < seats; i++)
                Child(spawnRoot, "SpawnPoint" + (i + 1), SpawnPoints[i]).Add<SpawnPointBehaviour>();

            for (int i = 0; i < 4; i++)
            {
                // i = 0 and 1 are front, even i are left: 0 front left, 1 front right, 2 rear
                // left, 3 rear right; the classic car (2, 1.5, 4.4) puts the front left wheel at
                // (-1, 0.4, 1.54).
                bool front = i < 2, leftSide = i % 2 == 0;
                var wheel = Child(car, "Wheel" + (front ? "Front" : "Rear") + (leftSide ? "Left" : "Right"),
                    new Vector3((leftSide ? -1f : 1f) * s.Size.x / 2f, 0.4f, (front ? 1f : -1f) * s.Size.z * 0.35f));
                GameScene.MeshBox(wheel, new Vector3(0.3f, 0.8f, 0.8f));
                wheel.Add<WheelBehaviour>("RotationSpeed", 1f, "RotateDuringDriving", true, "Radius", 0.4f,
                    "SmokeOnAcceleration", true, "SmokeReductionRate", 2f);
            }

            var upgrades = new List<CarUpgradeConfig>();
            string[] parts = { "Armor", "Spoiler", "Bullbar" };
            for (int i = 0; i < parts.Length; i++)
            {
                // Part i sits at (1 - i) times 0.4 of the length: Armor forward, Spoiler centred,
                // Bullbar back, all at 0.8 of the height and inactive.
                var mesh = Child(car, parts[i], new Vector3(0f, s.Size.y * 0.8f, (1 - i) * s.Size.z * 0.4f));
                GameScene.MeshBox(mesh, new Vector3(s.Size.x * 0.9f, 0.3f, 0.8f));
                mesh.SetActive(false);
                // Armor gives +3 health, Spoiler +1.5 acceleration and +10 top speed, Bullbar +2
                // health and -0.03 on SteeringOneInputPer; each config points at its own mesh.
                upgrades.Add(new CarUpgradeConfig
                {
                    Health = i == 0 ? 3f : i == 2 ? 2f : 0f,
                    Accelleration = i == 1 ? 1.5f : 0f,
                    TopSpeed = i == 1 ? 10f : 0f,
                    SteeringOneInputPer = i == 2 ? -0.03f : 0f,
                    MeshToShow = mesh,
                });
            }

            var drivingMusic = Child(car, "DrivingMusic", Vector3.zero).Add<AudioSource>();
            drivingMusic.clip = AudioClip.Create("DrivingMusic", 120f);
            drivingMusic.loop = true;
            drivingMusic.playOnAwake = false;

            var rb = car.Add<Rigidbody>();
            // The car's Rigidbody is kinematic without gravity, mass 1000.
            rb.isKinematic = true;
            rb.useGravity = false;
            rb.mass = 1000f;
            // The collider matches the body box, resting on y = 0.
            var box = car.Add<BoxCollider>();
            box.size = s.Size;
            box.center = new Vector3(0f, s.Size.y / 2f, 0f);

            car.Add<CarBasicDrivingBehavior>("TopSpeed", s.TopSpeed, "Accelleration", s.Accelleration);
            car.Add<CarInputBehavior>("OneInputPer", s.OneInputPer);
            car.Add<CarCollisionBehavior>("Health", s.Health, "CollisionForce", 10000f, "EngineSmoke", smoke, "MaxEngineSmokeAlpha", 1f);
            car.Add<CarDriverzBehavior>("SpawnPointsRoot", spawnRoot);
            var engine = car.Add<AudioSource>();
            engine.loop = true;
            engine.playOnAwake = false;
            // Five engine clips named by the car id plus "Engine1" to "Engine5", each of length 2,
            // with a speed divider of 25.
            car.Add<CarEngineSound>("ClipByRpm", Enumerable.Range(1, 5).Select(i => AudioClip.Create(id + "Engine" + i, 2f)).ToArray(),
                "SpeedDivider", 25f, "DrivingMusic", drivingMusic);
            car.Add<CarUpgradeList>("Configs", upgrades.ToArray());
            // CarControllerBasic gets the shield mesh and the lane switch settings.
            car.Add<CarControllerBasic>("ShieldMesh", shield, "SwitchLaneAnimSpeed", 60f, "SwitchLaneResetDuration", 0.5f);
            return car;
        }

        // ---- road, buildings, ground, environment
        void BuildRoads()
        {
            RoadsPerLane = new GameObject[GameConstants.MaxLanes][];
            // Lanes run from 1 to MaxLanes, stored at lanes - 1, each with two variants named like
            // Road2 and Road2b.
            for (int lanes = 1; lanes <= GameConstants.MaxLanes; lanes++)
            {
                float width = GameScene.RoadWidth + GameScene.LaneWidth * (lanes - 1);
                RoadsPerLane[lanes - 1] = new[] { "", "b" }.Select(variant =>
                {
                    var road = Scenes.Prefab("Road" + lanes + variant);
                    // The mesh is centred at half the width and half the block, so a piece spans x
                    // 0 to width and z 0 to 100 with its top at y = 0.
                    GameScene.MeshBox(road, new Vector3(width, 0.1f, GameScene.BlockLength), new Vector3(width / 2f, -0.05f, GameScene.BlockLength / 2f));
                    return road;
                }).ToArray();
            }

            foreach (var name in new[] { "City", "Forest" })
            {
                var theme = new Theme { Name = name };
                // Building i is 8 + 2i tall with its centre at 4 + i, so 10, 12 and 14 high, each
                // resting on y = 0, on a 20 by 14 footprint.
                theme.Buildings = Enumerable.Range(1, 3).Select(i =>
                {
                    var building = Scenes.Prefab(name + "Building" + i);
                    var renderer = GameScene.MeshBox(building, new Vector3(20f, 8f + 2f * i, 14f), new Vector3(0f, 4f + i, 0f));
                    renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    var collider = building.Add<BoxCollider>();
                    collider.size = new Vector3(20f, 8f + 2f * i, 14f);
                    collider.center = new Vector3(0f, 4f + i, 0f);
                    // The building collider is disabled and the mesh casts no shadow.
                    collider.enabled = false;
                    return building;
                }).ToArray();
                theme.Ground = Scenes.Prefab(name + "Ground");
                // The ground is 140 wide, centred at x = 20, with its top at -0.05, just under the
                // road's top at 0.
                GameScene.MeshBox(theme.Ground, new Vector3(140f, 0.1f, GameScene.BlockLength), new Vector3(20f, -0.1f, GameScene.BlockLength / 2f));
                theme.Environments = Enumerable.Range(1, 2).Select(i =>
                {
                    var env = Scenes.Prefab(name + "Environment" + i);
                    // Environments are 100 by 6 by one block, centred at (20, 3, 50), casting no
                    // shadow.
                    GameScene.MeshBox(env, new Vector3(100f, 6f, GameScene.BlockLength), new Vector3(20f, 3f, GameScene.BlockLength / 2f))
                        .shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    return env;
                }).ToArray();
                Themes.Add(theme);
            }
        }

        // ---- obstacles, coins, pickups, stop line
        static GameObject Prop(string name, CollideableProp.CollisionTypeEnum type, CollideableProp.CollisionEffectEnum effect, int size,
            float damage, Vector3 box, bool randomRotation = true)
        {
            var go = Scenes.Prefab(name);
            // Mesh and trigger collider use the same box, lifted by half its height so the prop
            // stands on y = 0.
            GameScene.MeshBox(go, box, new Vector3(0f, box.y / 2f, 0f));
            var collider = go.Add<BoxCollider>();
            collider.size = box;
            collider.center = new Vector3(0f, box.y / 2f, 0f);
            collider.isTrigger = true;
            go.Add<CollideableProp>("CollisionType", type, "CollisionEffect", effect, "Size", size, "CollisionDamage", damage,
                "RandomRotationAllowed", randomRotation);
            return go;
        }

        void BuildObstacles()
        {
            // This order becomes the Obstacles order used for PrefabList's Props,
            // CollisionPropNames and the resource registration; the fence is appended last.
            var list = new List<GameObject>
            {
                Prop("Barrel", CollideableProp.CollisionTypeEnum.Obstacle, CollideableProp.CollisionEffectEnum.Explode, 1, 1f, new Vector3(0.8f, 1.2f, 0.8f)),
                Prop("Crate", CollideableProp.CollisionTypeEnum.Obstacle, CollideableProp.CollisionEffectEnum.Move, 1, 1f, new Vector3(1f, 1f, 1f)),
                Prop("WreckedCar", CollideableProp.CollisionTypeEnum.Obstacle, CollideableProp.CollisionEffectEnum.Crash, 2, 3f, new Vector3(2f, 1.4f, 4.2f)),
                Prop("Roadblock", CollideableProp.CollisionTypeEnum.Wall, CollideableProp.CollisionEffectEnum.Crash, 3, 5f, new Vector3(5f, 1.2f, 0.6f), false),
                Prop("OilSlick", CollideableProp.CollisionTypeEnum.Obstacle, CollideableProp.CollisionEffectEnum.Squish, 1, 0f, new Vector3(2f, 0.3f, 2f)),
                Prop("Coin", CollideableProp.CollisionTypeEnum.Coin, CollideableProp.CollisionEffectEnum.Pickup, 1, 0f, new Vector3(0.8f, 0.8f, 0.2f)),
                Prop("Sprungschanze1", CollideableProp.CollisionTypeEnum.Jump, CollideableProp.CollisionEffectEnum.None, 2, 0f, new Vector3(3f, 1f, 3f), false),
                Prop("Invincible", CollideableProp.CollisionTypeEnum.Invincible, CollideableProp.CollisionEffectEnum.Pickup, 1, 0f, new Vector3(1f, 1f, 1f)),
                Prop("Rocket", CollideableProp.CollisionTypeEnum.Rocket, CollideableProp.CollisionEffectEnum.Pickup, 1, 0f, new Vector3(1f, 1f, 1f)),
                Prop("Shrink", CollideableProp.CollisionTypeEnum.Shrink, CollideableProp.CollisionEffectEnum.Pickup, 1, 0f, new Vector3(1f, 1f, 1f)),
                Prop("SpeedUp", CollideableProp.CollisionTypeEnum.SpeedUp, CollideableProp.CollisionEffectEnum.Pickup, 1, 0f, new Vector3(1f, 1f, 1f)),
                Prop("SpeedDown", CollideableProp.CollisionTypeEnum.SpeedDown, CollideableProp.CollisionEffectEnum.Pickup, 1, 0f, new Vector3(1f, 1f, 1f)),
            };

            // A fence breaks where it is hit
            var fence = Prop("Fence", CollideableProp.CollisionTypeEnum.Obstacle, CollideableProp.CollisionEffectEnum.None, 2, 1f, new Vector3(4f, 1.2f, 0.3f), false);
            // Both damage meshes have the fence's own bounds; the damage effect is FenceDamage's
            // particle system.
            fence.Add<BreakableFenceBehavior>("CenterDamage", new Mesh("FenceCenterDamage", new Bounds(Vector3.zero, new Vector3(4f, 1.2f, 0.3f))),
                "SideDamage", new Mesh("FenceSideDamage", new Bounds(Vector3.zero, new Vector3(4f, 1.2f, 0.3f))),
                "DamageEffect", FenceDamage.GetComponent<ParticleSystem>());
            list.Add(fence);
            Obstacles = list.ToArray();

            // The stop line is MaxLanes times LaneWidth plus 10 wide, 0.5 high and 1 deep; it is
            // kept out of Obstacles and out of the registered resources.
            StopLine = Prop("StopLine", CollideableProp.CollisionTypeEnum.StopLine, CollideableProp.CollisionEffectEnum.None, 1, 0f,
                new Vector3(GameConstants.MaxLanes * GameScene.LaneWidth + 10f, 0.5f, 1f), false);
        }

        // ---- UI prefabs: tap circles, the floating message, the loading panel, the dialogs
        static GameObject TapCircle(string name, string textName)
        {
            var go = Scenes.Prefab(name);
            go.Add<RectTransform>();
            var circle = go.Add<Image>();
            circle.sprite = Sprite.Create("TapCircle");
            var fill = GameScene.Ui.Panel("Fill", go).Add<Image>();
            fill.type = Image.Type.Filled;
            // The fill image starts empty and Follow is null until a target is given.
            fill.fillAmount = 0f;
            var text = GameScene.Ui.Tmp(textName, go, "");
            go.Add<TapCircleBehaviour>("Follow", null, "WorldOffset", new Vector3(0f, 2.2f, 0f), "Text", text, "Fill", fill, "Circle", circle,
                "FlashSpeed", 4f, "UntappableAlpha", 0.4f);
            return go;
        }

        void BuildUi()
        {
            TapCircleZombie = TapCircle("TapCircleZombie", "ZombieHealth");
            TapCircleDriver = TapCircle("TapCircleDriver", "DriverInfo");
            TapCircleItem = TapCircle("TapCircleItem", "ItemText");

            var message = Scenes.Prefab("Message");
            message.Add<RectTransform>();
            message.Add<CanvasRenderer>();
            message.Add<TextMeshProUGUI>();
            // Message3d is a child of the message, positioned with an adjustment of (0, 40, 5).
            Scenes.Obj("Message3d", message).Add<Align3dGuiBehavior>("AdjustScreenPosition", new Vector3(0f, 40f, 5f));
            Message = message.Add<UiMessageBehaviour>("FadeSpeed", 1f, "FadeDelay", 1f);

            LoadingPanel = Scenes.Prefab("LoadingPanel");
            LoadingPanel.Add<RectTransform>();
            LoadingPanel.Add<Image>();
            var spinner = GameScene.Ui.Panel("LoadingSpinner", LoadingPanel);
            spinner.Add<Image>();
            // The spinner appears after a delay of 0.5 and is the one animatable handed to
            // LoadingPanelBehaviour.
            spinner.Add<ShowDelayedAnimatable>("Delay", 0.5f);
            GameScene.Ui.Tmp("LoadingText", spinner, "Loading...");
            var progress = GameScene.Ui.Panel("LoadingProgress", LoadingPanel).Add<Image>();
            progress.type = Image.Type.Filled;
            LoadingPanel.Add<LoadingPanelBehaviour>("Animatables", new[] { spinner }, "Progress", progress);

            // The first-play dialog: a tip and its button
            var firstPlay = Scenes.Prefab("FirstPlay");
            firstPlay.Add<RectTransform>();
            firstPlay.Add<Image>();
            GameScene.Ui.Tmp("FirstPlayText", firstPlay, "Tap or swipe left and right to change lanes. Stop at the warehouses and search them for supplies.");
            var close = GameScene.Ui.Button("Close", firstPlay, null, null);
            // The first-play dialog closes through its Close button, with a result of 0.
            FirstPlayDialog = firstPlay.Add<DialogBehaviour>("Dialog", DialogEnum.FirstPlay, "Result", 0, "CloseButtons", new[] { close });

            // The menu dialog
            var menu = Scenes.Prefab("MainMenu");
            menu.Add<RectTransform>();
            menu.Add<Image>();
            // The menu dialog lists no close buttons; its Close button calls
            // MenuController.OnClickClose instead.
            MainMenuDialog = menu.Add<DialogBehaviour>("Dialog", DialogEnum.MainMenu, "Result", 0, "CloseButtons", new Button[0]);
            var username = GameScene.Ui.Tmp("Username", menu, "");
            var userImage = GameScene.Ui.Panel("UserImage", menu).Add<RawImage>();
            var controller = menu.Add<MenuController>("ActiveSprite", Sprite.Create("MenuActive"), "Username", username, "UserImage", userImage);
            var buttons = new Dictionary<string, Button>();
            // Each entry is a label, a MenuController method and a scene name, or null for buttons
            // without a scene.
            foreach (var entry in new[]
            {
                new[] { "Drive", "OnClickDrive", "game" }, new[] { "Upgrades", "OnClickUpgrades", "upgrades" }, new[] { "Shop", "OnClickShop", "shop" },
                new[] { "Highscores", "OnClickHighscores", null }, new[] { "Achievements", "OnClickAchievements", null },
                new[] { "Settings", "OnClickSettings", "settings" }, new[] { "About", "OnClickAbout", "credits" },
                new[] { "Reset", "OnClickReset", null }, new[] { "Quit", "OnClickQuit", null }, new[] { "Login", "OnClickLoginLogout", null },
                new[] { "Close", "OnClickClose", null },
            })
            {
                var button = GameScene.Ui.Button(entry[0], menu, controller, entry[1]);
                // Only entries with a scene get a MenuButtonStyle.
                if (entry[2] != null)
                    button.gameObject.Add<MenuButtonStyle>("Scene", entry[2]);
                // Buttons are kept by label for the lookups below.
                buttons[entry[0]] = button;
            }
            // The login label is a child of the Login button.
            var loginText = GameScene.Ui.Tmp("LoginText", buttons["Login"].gameObject, "Login");
            controller.Set("LoginBtnText", loginText);
            // Highscores, Achievements and the username show only for logged-in users.
            controller.Set("ShowOnlyForLoggedInUsers", new[] { buttons["Highscores"].gameObject, buttons["Achievements"].gameObject, username.gameObject });
            var signIn = GameScene.Ui.Tmp("SignInPlease", menu, "");
            // The sign-in text is filled through a localization component with the term "Text/sign
            // in please".
            signIn.gameObject.Add<I2.Loc.Localize>("Term", "Text/sign in please");
            controller.Set("ShowOnlyForLoggedOutUsers", new[] { signIn.gameObject });
        }
    }
}
