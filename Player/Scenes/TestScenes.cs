// The test scenes: crash test, wheel car, first car controller, road sections and the test tools, with the game's prefabs.
using System;
using System.Linq;
using Assets;
using Assets._SYRILOR.Pool;
using Assets.Enum;
using Assets.Scripts.Enum;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Object = UnityEngine.Object;
using Ui = Player.GameScene.Ui;

namespace Player
{
    public static partial class Scenes
    {
        static GamePrefabs P { get { return GameScene.Prefabs; } }

        // ---- shared parts
        static GameObject Stage(Vector3 camPos)
        {
            Obj("Directional Light").Add<Light>().type = LightType.Directional;
            var cam = MainCamera(camPos, 25f);
            Obj("EventSystem").Add<EventSystem>();
            var p = P;
            Obj("EffectController").Add<EffectController>("BloodSplatterPrefab", p.BloodSplatter, "CoinPickupPrefab", p.CoinPickup,
                "ShinyItemPrefab", p.ShinyItem, "ExplosionPrefab", p.Explosion, "SmokeTrailPrefab", p.SmokeTrail, "BloodTrailPrefab", p.BloodTrail,
                "TireSmokePrefab", p.TireSmoke, "ItemPickupPrefab", p.ItemPickup, "DustTrailPrefab", p.DustTrail,
                "GravelTrailPrefab", p.GravelTrail, "ShotLinePrefab", p.ShotLine);
            // Callers get the camera back so they can rotate it or add tools to it.
            return cam;
        }

        /// <summary>The canvas with its UiController (CarInputBehavior passes input on only with one), HUD values and lane buttons.</summary>
        static GameObject Canvas(bool laneButtons, params UiValueType[] hud)
        {
            var go = Obj("Canvas", null, "Canvas");
            go.Add<RectTransform>();
            // Each HUD value gets a panel with an Image background and a TMP text named after the
            // type, which starts as "{0}".
            go.Add<UiController>("Canvas", go.Add<Canvas>(), "FrequentUpdateElements", hud.Select(t =>
            {
                var box = Ui.Panel(t + "Box", go);
                return new FrequentUpdateTextElement { UiElement = Ui.Tmp(t.ToString(), box, "{0}").gameObject, Background = box.Add<Image>(), ValueType = t };
            }).ToArray());
            if (laneButtons)
                foreach (var b in new[] { ButtonEnum.Left, ButtonEnum.Right })
                {
                    var lane = Ui.Panel(b.ToString(), go);
                    lane.Add<Image>();
                    // Each lane button is an Image panel, and UiButtonBehavior tells it whether it
                    // is Left or Right.
                    lane.Add<UiButtonBehavior>("ButtonType", b);
                }
            return go;
        }

        static GameObject Box(string name, Vector3 pos, Vector3 size, GameObject parent = null, bool collider = true)
        {
            var go = Obj(name, parent);
            go.transform.position = pos;
            GameScene.MeshBox(go, size);
            // The collider matches the mesh size, while ground and track pass false and get none.
            if (collider) go.Add<BoxCollider>().size = size;
            return go;
        }

        static CollideableProp Wall(string name, Vector3 pos, Vector3 size, float damage)
        {
            // Walls crash the car on contact, with a size of 3 and no random rotation.
            return Box(name, pos, size).Add<CollideableProp>("CollisionType", CollideableProp.CollisionTypeEnum.Wall,
                "CollisionEffect", CollideableProp.CollisionEffectEnum.Crash, "Size", 3, "CollisionDamage", damage, "RandomRotationAllowed", false);
        }

        static Text UiText(string name, GameObject parent)
        {
            return Ui.Panel(name, parent).Add<Text>();
        }

        /// <summary>A car driven by CarDrivingBehavior: tagged Car, kinematic body, its mesh the part that tilts.</summary>
        static GameObject DrivingCar(string name)
        {
            var car = Obj(name, null, "Car");
            var mesh = Obj("Mesh", car);
            // The mesh and the collider below are both 1.5 high and centred at 0.75, so the car's
            // underside is level with its origin.
            GameScene.MeshBox(mesh, new Vector3(2f, 1.5f, 4.4f), new Vector3(0f, 0.75f, 0f));
            var rb = car.Add<Rigidbody>();
            // Physics forces do not move a kinematic body, so any movement of this car comes from
            // script.
            rb.isKinematic = true;
            rb.useGravity = false;
            var box = car.Add<BoxCollider>();
            box.size = new Vector3(2f, 1.5f, 4.4f);
            box.center = new Vector3(0f, 0.75f, 0f);
            car.Add<CarDrivingBehavior>("Speed", 10f, "TopSpeed", 10f, "LaneSize", 2f, "SwapLaneSpeed", 8f, "ResetTiltDelay", 0.2f,
                "SideRotationSpeed", 50f, "MaxSidewardRotation", 45f, "meshObject", mesh);
            return car;
        }

        // ---- crash test: the game's car drives into a wall; its drivers fly and the finish line measures them
        static void BuildCrashTest()
        {
            var p = P;
            // The camera looks down 25 degrees and is turned 20 degrees to the left.
            Stage(new Vector3(8f, 10f, -14f)).transform.rotation = Quaternion.Euler(25f, -20f, 0f);
            // The track is 140 long and centred at z 50, so it spans z -20 to 120.
            Box("Track", new Vector3(0f, -0.1f, 50f), new Vector3(12f, 0.1f, 140f), null, false);
            Obj("PrefabList").Add<PrefabList>("CharRagdollDriver", p.CharRagdoll, "CharWaitingDriver", p.CharWaitingDriver,
                "CharAttackDriver", p.CharAttackDriver, "CharSearchDriver", p.CharSearchDriver, "CarMaterial", p.CarMaterial,
                "CarTransparentMaterial", p.CarTransparentMaterial, "Rocket", p.Rocket);

            // An instance of the game's car, without its engine sound (that follows the game's PlaySceneController).
            var prefab = p.Cars[Car.SA_Veh_ClassicCar];
            var car = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            // Instantiate gives the copy a "(Clone)" name, so the prefab's name is put back.
            car.name = prefab.name;
            // DestroyImmediate removes the engine sound at once, so nothing later in this build
            // sees it.
            Object.DestroyImmediate(car.GetComponent<CarEngineSound>());

            var finish = Obj("FinishLine");
            finish.transform.position = new Vector3(0f, 0.05f, -40f);
            GameScene.MeshBox(finish, new Vector3(12f, 0.05f, 0.5f));
            var text = Obj("Distance", finish).Add<TextMeshPro>();
            text.text = "0.0m";
            text.transform.localPosition = new Vector3(0f, 2f, 0f);
            var finishLine = finish.Add<FinishLineBehaviour>("Speed", 10f);

            var test = Obj("CrashTest");
            // The arrays hold one driver and one weapon.
            test.Add<TestCarController>("Car", car, "DriverIds", new[] { Driver.SA_Char_Survivor_Farmer }, "WeaponIds", new[] { Weapon.SA_Wep_Shotgun });
            test.Add<CrashTestController>("FinishLine", finishLine);

            // Letters on the track that the car smashes, then the wall
            var letters = Obj("Letters");
            int i = 0;
            foreach (var c in "CRASH")
            {
                // i++ yields 0 first, which puts the letters at z 20, 24, 28, 32 and 36, all
                // before the wall at 60.
                var pos = new Vector3(0f, 1f, 20f + 4f * i++);
                var boom = Obj("Explosion" + c, letters);
                boom.transform.position = pos;
                boom.Add<ParticleSystem>();
                // Each explosion starts inactive and is handed to its letter as ExplosionEffect.
                boom.SetActive(false);
                Box("Letter" + c, pos, new Vector3(1.5f, 2f, 0.3f), letters).Add<CollideableLetter>("ExplosionEffect", boom, "exp", 100f, "up", 100f);
            }
            Wall("Wall", new Vector3(0f, 2f, 60f), new Vector3(12f, 4f, 1f), 100f);
        }

        // ---- wheel car: wheel colliders, skid marks, tire smoke, speed and angle texts
        static void BuildWheelCar()
        {
            var p = P;
            Stage(new Vector3(0f, 8f, -14f));
            Box("Ground", new Vector3(0f, -0.1f, 100f), new Vector3(40f, 0.1f, 300f), null, false);

            var trail = Prefab("SkidTrail");
            trail.Add<TrailRenderer>();
            var car = Obj("WheelCar", null, "Car");
            GameScene.MeshBox(Obj("Body", car), new Vector3(2f, 1.2f, 4.4f), new Vector3(0f, 0.9f, 0f));
            var rb = car.Add<Rigidbody>();
            rb.mass = 1000f;
            rb.drag = 0.1f;
            var box = car.Add<BoxCollider>();
            box.size = new Vector3(2f, 1.2f, 4.4f);
            box.center = new Vector3(0f, 0.9f, 0f);
            var axles = new System.Collections.Generic.List<AxleInfo>();
            var smokes = new ParticleSystem[2];
            var skids = new SkidMarkBehavior[2];
            for (int a = 0; a < 2; a++)
            {
                // Axle 0 is the front and steers. Axle 1 is the rear and drives.
                var axle = new AxleInfo { motor = a == 1, steering = a == 0 };
                for (int s = 0; s < 2; s++)
                {
                    // The wheels sit at x ±0.9 and z ±1.4, centred 0.4 up with radius 0.4, so
                    // their lowest points are level with the car's origin.
                    var pos = new Vector3(s == 0 ? -0.9f : 0.9f, 0.4f, a == 0 ? 1.4f : -1.4f);
                    string name = (a == 0 ? "Front" : "Rear") + (s == 0 ? "Left" : "Right");
                    var wheel = Obj("Wheel" + name, car);
                    wheel.transform.localPosition = pos;
                    var wc = wheel.Add<WheelCollider>();
                    wc.radius = 0.4f;
                    // The visual is a child of the car, not of the wheel, and axleInfos links the
                    // two.
                    var visual = Obj("Visual" + name, car);
                    visual.transform.localPosition = pos;
                    GameScene.MeshBox(visual, new Vector3(0.3f, 0.8f, 0.8f));
                    if (s == 0) { axle.leftWheel = wc; axle.leftWheelVisual = visual.transform; }
                    else { axle.rightWheel = wc; axle.rightWheelVisual = visual.transform; }
                    // Only the rear wheels get skid marks and tire smoke. Index s keeps left at 0
                    // and right at 1 in both arrays.
                    if (a == 1)
                    {
                        (skids[s] = wheel.Add<SkidMarkBehavior>("TrailPrefab", trail)).enabled = false;
                        var smoke = Obj("TireSmoke" + name, car);
                        smoke.transform.localPosition = pos;
                        (smokes[s] = smoke.Add<ParticleSystem>()).playOnAwake = false;
                    }
                }
                axles.Add(axle);
            }
            var smokeEngine = Obj("EngineSmoke", car).Add<ParticleSystem>();
            smokeEngine.playOnAwake = false;
            car.Add<CarInputBehavior>("OneInputPer", 0.25f);
            car.Add<CarCollisionBehavior>("Health", 3f, "CollisionForce", 10000f, "EngineSmoke", smokeEngine, "MaxEngineSmokeAlpha", 1f);
            car.Add<CarWheelSteering>("NavForce", 2f, "SteerImpulseTime", 0.5f, "drivingMotorTorque", 500f, "FullSpeedDuration", 2f,
                "axleInfos", axles, "maxMotorTorque", 1500f, "maxSteeringAngle", 30f, "MinRotationForReset", 0.1f, "WheelVisualMovementSpeed", 3f);
            var controller = car.Add<WheelCarController>("TireSmokes", smokes, "SkidMarks", skids);

            // An oncoming car that sets off when Start is pressed; it is the crash.
            var oncoming = Wall("OncomingCar", new Vector3(0f, 0.9f, 90f), new Vector3(2f, 1.8f, 4.4f), 5f);
            // As a trigger it gives no physical contact, only trigger events.
            oncoming.GetComponent<BoxCollider>().isTrigger = true;
            var mover = oncoming.gameObject.Add<AutoMoveAndRotate>();
            mover.moveUnitsPerSecond = new AutoMoveAndRotate.Vector3andSpace { value = new Vector3(0f, 0f, -15f), space = Space.World };
            mover.enabled = false;

            var canvas = Canvas(true);
            // Start both calls StartDriving and switches on the oncoming car's mover.
            Ui.Button("Start", canvas, controller, "StartDriving").onClick.AddListener(() => mover.enabled = true);
            UiText("Speed", canvas).gameObject.Add<SpeedTextBehavior>("Car", rb);
            UiText("Angle", canvas).gameObject.Add<TestCarAngle>("Car", car);
        }

        // ---- the first car controller: drives forward, changes lanes with side force and tilt, crashes
        static void BuildCarController()
        {
            Stage(new Vector3(0f, 8f, -14f));
            Box("Ground", new Vector3(0f, -0.1f, 100f), new Vector3(20f, 0.1f, 300f), null, false);
            var car = DrivingCar("Car");
            car.Add<CarInputBehavior>("OneInputPer", 0.25f);
            car.Add<CarCrashBehavior>();
            car.Add<CarController>();
            // The coin lies at x -2, one LaneSize left of centre.
            Box("Coin", new Vector3(-2f, 1f, 15f), new Vector3(0.8f, 0.8f, 0.2f)).Add<CollideableProp>(
                "CollisionType", CollideableProp.CollisionTypeEnum.Coin, "CollisionEffect", CollideableProp.CollisionEffectEnum.Pickup);
            // This wall has a collider but no CollideableProp.
            Box("Wall", new Vector3(0f, 2f, 40f), new Vector3(20f, 4f, 1f));
            var canvas = Canvas(true);
            Ui.Button("Start", canvas, car.GetComponent<CarDrivingBehavior>(), "StartDriving");
            UiText("Angle", canvas).gameObject.Add<TestCarAngle>("Car", car);
        }

        // ---- road sections: the generator's test sections, the repeating sections and the building blocks
        static void BuildSections()
        {
            var p = P;
            Stage(new Vector3(0f, 30f, -40f));
            var buildings = Enumerable.Range(1, 3).Select(z =>
            {
                var b = Prefab("SectionBuilding" + z);
                // A height of 6 + 2z centred at 3 + z puts each building's base at y 0. The depth
                // of 10z matches BlockSize Z = z, so SectionBuilding2 is 20 deep.
                GameScene.MeshBox(b, new Vector3(10f, 6f + 2f * z, 10f * z), new Vector3(0f, 3f + z, 0f));
                b.Add<BuildingConfiguration>("BlockSize", new BlockSize { Z = z, X = 1 });
                return b;
            }).ToArray();
            var road = Prefab("SectionRoad");
            GameScene.MeshBox(road, new Vector3(10f, 0.1f, 10f));
            road.Add<BuildingConfiguration>("BlockSize", new BlockSize { Z = 1, X = 1 });
            var list = Obj("SectionPrefabs").Add<PrefabList>("Buildings", buildings, "Roads", new[] { road },
                "Zombies", new[] { p.CharSimple }, "Props", p.Obstacles);
            var generator = Obj("RoadSectionGenerator").Add<RoadSectionGenerator>("MaxSections", 3, "Prefabs", list, "StartPos", new Vector3(0f, 0f, 0f));

            // A section: a 100 long road whose end the car crosses into the next one
            var section = Prefab("RoadSection");
            GameScene.MeshBox(section, new Vector3(14f, 0.1f, 100f), new Vector3(0f, 0f, 50f));
            var gate = section.Add<BoxCollider>();
            gate.size = new Vector3(14f, 2f, 1f);
            // The section spans z 0 to 100, and the gate is a 2-high collider across its far end.
            gate.center = new Vector3(0f, 1f, 100f);
            section.Add<RoadSectionBehavior>("ZombiePrefab", p.CharSimple, "Length", 10f);
            Obj("SectionRepeater").Add<SectionRepeater>("RoadSectionPrefab", section, "StartPos", new Vector3(-100f, 0f, 0f),
                "PrebuildSections", 2, "MaxSectionInstances", 4);
            var car = DrivingCar("Car");
            // The car starts at x -100 like the repeater, 5 units into the first section.
            car.transform.position = new Vector3(-100f, 0f, 5f);

            // Building blocks: trees and buildings spread over their areas
            var blocks = Obj("BuildingBlockGenerator");
            blocks.transform.position = new Vector3(100f, 0f, 0f);
            var trees = Enumerable.Range(1, 2).Select(i =>
            {
                var t = Prefab("Tree" + i);
                GameScene.MeshBox(t, new Vector3(2f, 4f + i, 2f), new Vector3(0f, 2f, 0f));
                return t;
            }).ToArray();
            // Pool 0 holds the trees, and pool 1 holds the first theme's buildings.
            var pools = new[] { trees, p.Themes[0].Buildings }.Select((prefabs, i) =>
                Obj("Pool" + (i == 0 ? "Trees" : "Buildings"), blocks).Add<RandomPool>("Prefabs", prefabs)).ToArray();
            var areas = new[] { 60f, 30f }.Select((w, i) =>
            {
                // Both areas are centred 50 along z from the generator and are 100 long, one 60
                // wide and one 30 wide. Their renderers are off, but the bounds remain.
                var area = Box("SpawnArea" + (i + 1), blocks.transform.position + new Vector3(0f, 0f, 50f), new Vector3(w, 0.1f, 100f), blocks, false)
                    .GetComponent<MeshRenderer>();
                area.enabled = false;
                return area;
            }).ToArray();
            // Pools, SpawnAreas and Amounts line up by index: the trees use the 60-wide area and
            // (5, 10), and the buildings use the 30-wide area and (2, 4).
            blocks.Add<BuildingBlockGenerator>("Pools", pools, "SpawnAreas", areas, "Amounts", new[] { new Vector2(5f, 10f), new Vector2(2f, 4f) },
                "TitleStart", "Block", "TitleEnd", "", "StartNumber", 1, "GenerateAmount", 2);

            var canvas = Canvas(false);
            Ui.Button("CreateTestSection", canvas, generator, "CreateTestSection");
            Ui.Button("Start", canvas, car.GetComponent<CarDrivingBehavior>(), "StartDriving");
        }

        // ---- test tools: type changes, spawners, physics pokes, animation set, camera steps, prop arrangement
        static void BuildTools()
        {
            var p = P;
            var cam = Stage(new Vector3(0f, 10f, -16f));
            cam.Add<TestCameraStepMove>("StepDistance", 10f);
            Box("Ground", new Vector3(0f, -0.1f, 0f), new Vector3(60f, 0.1f, 60f), null, false);

            var pools = Obj("MainObjectPool");
            // There is one StandardPool per CharType value, each prewarmed with 2 instances.
            pools.Add<MainObjectPool>("PoolConfigList", Enum.GetValues(typeof(CharType)).Cast<CharType>().Select(t => new ObjectPoolConfig
            {
                Pool = Obj("Pool" + t, pools).Add<StandardPool>("Prefab", p.Character(t)),
                PrewarmAmount = 2,
            }).ToArray());

            // Characters standing about
            var chars = new[] { p.CharSimple, p.CharSimple, p.CharWaitingDriver };
            for (int i = 0; i < chars.Length; i++)
                Object.Instantiate(chars[i], new Vector3(-4f + 4f * i, 0f, 4f), Quaternion.Euler(0f, 180f, 0f)).name = chars[i].name;

            var area = Obj("SpawnPlane");
            area.transform.position = new Vector3(0f, 0f, 12f);
            area.Add<MeshCollider>().sharedMesh = new Mesh("SpawnPlane", new Bounds(Vector3.zero, new Vector3(20f, 0f, 8f)));
            var spawner = Obj("TestSpawner").Add<TestSpawner>("SpawnPlaneArea", area.GetComponent<MeshCollider>(),
                "ZombiePrefab", p.CharSimple, "DriverPrefab", p.CharWaitingDriver);

            var cube = Box("ExplosionCube", new Vector3(-8f, 0.5f, 0f), Vector3.one);
            cube.Add<TestExplosionForce>("rb", cube.Add<Rigidbody>(), "ExplosionForce", 500f, "ExplosionRadius", 5f, "UpwardsModifier", 2f);
            var torque = Box("TorqueCube", new Vector3(8f, 0.5f, 0f), Vector3.one);
            torque.Add<Rigidbody>().useGravity = false;
            torque.Add<TestBehavior>("amount", 50f);

            var anim = Obj("AnimSet");
            anim.transform.position = new Vector3(0f, 0f, -4f);
            anim.Add<Animator>();
            anim.Add<TestAnimSet>("WeaponType", WeaponAnimation.Rifle, "Chrouch", true, "HeadHorizontal", 0.5f);

            var staticCar = Box("StaticCar", new Vector3(12f, 0f, 8f), new Vector3(2f, 1.5f, 4.4f), null, false);
            var armor = Box("Armor", staticCar.transform.position + Vector3.up * 1.6f, new Vector3(1.8f, 0.3f, 0.8f), staticCar, false);
            // The armor sits 1.6 above the car's centre as a child of it.
            staticCar.Add<StaticCarController>("Armor", armor);

            var props = Obj("PropArrangement");
            props.transform.position = new Vector3(0f, 0f, 20f);
            foreach (var o in p.Obstacles.Take(5))
                GameScene.MeshBox(Obj(o.name, props), o.GetComponent<MeshFilter>().sharedMesh.bounds.size);
            props.Add<ObjectArrangeBehaviour>();

            // The fight's controller and tap circles, which the fighting types need
            Obj("PrefabList").Add<PrefabList>("TapCircleDriver", p.TapCircleDriver, "TapCircleZombie", p.TapCircleZombie, "TapCircleItem", p.TapCircleItem,
                "DriverImages", GamePrefabs.Skins.Select(s => Sprite.Create(s)).ToArray());
            Obj("FightSceneController").Add<FightSceneController>();
            var canvas = Canvas(false, UiValueType.Bullets, UiValueType.Weapon);
            var test = Obj("TestController").Add<TestController>();
            foreach (var m in new[] { "ChangeAllToRagdoll", "ChangeAllToSimple", "ChangeAllToAnimatedDriver", "ChangeAllToAnimatedZombie" })
                Ui.Button(m.Substring(9), canvas, test, m);
            Ui.Button("SpawnZombie", canvas, spawner, "SpawnZombie");
            Ui.Button("SpawnDriver", canvas, spawner, "SpawnDriver");
            // Capture tools: C adds a screenshot, V saves test.png
            cam.Add<TransparencyCaptureToFile>("filename", "capture", "filenameend", ".png", "startcounter", 1);
            Obj("TestScreenshotComposer").Add<Assets.Scripts.TestScreenshotComposer>("Composer", Obj("ScreenshotComposer").Add<ScreenshotComposer>("Slots", 1));
            // This is the TestCameraStepMove that was added to the camera at the start.
            var step = cam.GetComponent<TestCameraStepMove>();
            Ui.Button("StepLeft", canvas, null, null).onClick.AddListener(() => step.Move(false));
            Ui.Button("StepRight", canvas, null, null).onClick.AddListener(() => step.Move(true));
        }
    }
}
