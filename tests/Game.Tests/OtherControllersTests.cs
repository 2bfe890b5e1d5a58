/*
 * Drives five test scenes through the Player's host with typed commands and checks their
 * controllers after each step. Each test starts a scene with Start, advances simulated time with
 * "wait", then reads components found by type, private fields through Get, and on-screen texts
 * through Host.Text. Start has to come first in every test, since each lookup reads the scene it
 * loaded. The base class gives each test a fresh engine and seeds Random with 1, so counts such as
 * the props placed on a section stay fixed.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using Assets.Enum;
using Assets.Scripts.Car;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The test scenes: crash test, wheel car, first car controller, road sections, test tools.</summary>
    public class OtherControllersTests : PlayerTest
    {
        /// <summary>
        /// Counts live objects with that exact name, such as clones named "SectionRoad(Clone)"; an
        /// empty result gives 0.
        /// </summary>
        static int Count(string name) { return Host.Find(name).Count; }

        [Fact]
        public void CrashTest_CarSmashesLettersAndWall_FinishLineCountsUpToThrownDriver()
        {
            Start("crashtest", "wait 1");
            // Before the crash no distance is on screen, so Host.Text gives null.
            Assert.Null(Host.Text("Distance"));
            Run("wait 5");
            var car = Find<TestCarController>().CarController;
            Assert.Equal(CarState.Crash, car.Fsm.State);
            Assert.Empty(Host.Find("LetterC"));
            Assert.Single(Host.Find("ExplosionC"));
            var body = car.GetDriverz().Single();
            Assert.Equal("SA_Char_Survivor_Farmer", body.GetComponent<CharTransformer>().Skin);
            float z = body.GetComponentInChildren<Rigidbody>().transform.position.z;
            // The distance shown right after the crash lags more than 5 m behind the thrown body's
            // z; the trailing "m" is stripped before parsing with the current culture.
            Assert.True(float.Parse(Host.Text("Distance").TrimEnd('m'), CultureInfo.CurrentCulture) < z - 5f);

            Run("wait 4");
            // Four seconds later the record equals the body's resting z to 3 decimals, and the
            // text shows it with one decimal, e.g. z = 42.37 gives "42.4m".
            Assert.Equal(z, Find<FinishLineBehaviour>().GetRecord(), 3);
            Assert.Equal(z.ToString("0.0") + "m", Host.Text("Distance"));
        }

        [Fact]
        public void WheelCar_AcceleratesDrivesSteersAndStopsAfterCrash()
        {
            Start("wheelcar", "click Start", "wait 0.5");
            var car = Find<WheelCarController>();
            var axles = Find<CarWheelSteering>().axleInfos;
            var rb = car.GetComponent<Rigidbody>();
            // Half a second after Start the car is still accelerating: smoke plays, skid marks are
            // on with two trail clones, input is off and the rear axle (axles[1]) has 1500 torque.
            Assert.Equal(CarState.Accelerating, car.Get("_status"));
            Assert.All(car.TireSmokes, s => Assert.True(s.isPlaying));
            Assert.All(car.SkidMarks, s => Assert.True(s.enabled));
            Assert.Equal(2, Count("SkidTrail(Clone)"));
            Assert.False(car.GetComponent<CarInputBehavior>().enabled);
            Assert.Equal(1500f, axles[1].leftWheel.motorTorque);

            Run("wait 2");
            // By 2.5 s it has switched to Driving, which cuts rear torque to 500 and stops smoke
            // and skids.
            Assert.Equal(CarState.Driving, car.Get("_status"));
            Assert.All(car.TireSmokes, s => Assert.False(s.isPlaying));
            Assert.All(car.SkidMarks, s => Assert.False(s.enabled));
            Assert.Equal(500f, axles[1].rightWheel.motorTorque);

            Run("key LeftArrow", "wait 0.3");
            // LeftArrow turns the front wheels to -30 at once.
            Assert.Equal(-30f, axles[0].leftWheel.steerAngle);
            // Left of straight by 5 degrees when the impulse ends: it steers back by 5.
            car.transform.rotation = Quaternion.Euler(0f, 355f, 0f);
            Run("wait 0.3");
            Assert.Equal(5f, axles[0].leftWheel.steerAngle, 3);
            // With the car straight again, steering settles at 0.
            car.transform.rotation = Quaternion.identity;
            Run("wait 0.3");
            Assert.Equal(0f, axles[0].rightWheel.steerAngle);
            Run("key RightArrow", "wait 0.3");
            Assert.Equal(30f, axles[0].rightWheel.steerAngle);
            // Speed and Angle still read zero at this point.
            Assert.Equal("0 km/h", Host.Text("Speed"));
            Assert.Equal("r:0.0d x:0.0", Host.Text("Angle"));

            Run("wait 3");
            // Three seconds later the car has crashed and stopped: its body is kinematic, torque
            // is 0 and Damage is still 0.
            Assert.Equal(CarState.Stopped, car.Get("_status"));
            Assert.True(rb.isKinematic);
            Assert.Equal(0f, axles[1].leftWheel.motorTorque);
            Assert.Equal(0f, car.Damage);
        }

        [Fact]
        public void WheelCar_CrashWhileAcceleratingStaysStopped()
        {
            Start("wheelcar");
            // Moving the oncoming car to 20 m ahead before Start makes the crash happen while
            // accelerating; the car must still end Stopped and kinematic.
            Host.Find("OncomingCar")[0].transform.position = new Vector3(0f, 0.9f, 20f);
            Run("click Start", "wait 3");
            var car = Find<WheelCarController>();
            Assert.Equal(CarState.Stopped, car.Get("_status"));
            Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        }

        [Fact]
        public void CarController_ChangesOneLaneWithTiltPerInput_AndCrashStopsDrivingAndInput()
        {
            Start("carcontroller", "click Start", "wait 0.5");
            var car = Find<CarController>().transform;
            var mesh = car.Find("Mesh");
            Assert.Equal("r:0.0d x:0.0", Host.Text("Angle"));
            // Half a second in, the car is past z 4.5 and in the centre lane (x 0).
            Assert.True(car.position.z > 4.5f);

            Run("key LeftArrow", "wait 0.3");
            // During the lane change the mesh tilts 1 to 45 degrees about z; once it arrives it is
            // level again and x is -2, one lane to the left.
            Assert.InRange(mesh.eulerAngles.z, 1f, 45f);
            Run("wait 1");
            Assert.Equal("r:0.0d x:-2.0", Host.Text("Angle"));
            Assert.Equal(0f, mesh.eulerAngles.z, 3);
            Run("key RightArrow", "wait 1");
            // RightArrow brings it back to x 0.
            Assert.Equal("r:0.0d x:0.0", Host.Text("Angle"));

            Run("wait 3");
            float z = car.position.z;
            // At about 5.8 s the car has crashed between z 36 and 37.5: later input neither moves
            // it nor changes lane, and its input component is off.
            Assert.InRange(z, 36f, 37.5f);
            Run("key LeftArrow", "wait 1");
            Assert.Equal(z, car.position.z);
            Assert.Equal("r:0.0d x:0.0", Host.Text("Angle"));
            Assert.False(car.GetComponent<CarInputBehavior>().enabled);
        }

        [Fact]
        public void Sections_GeneratorKeepsLastThree_RepeaterMovesPassedSectionForward_BlocksFilled()
        {
            // Prop names are the obstacle prefab names plus "(Clone)", so they can be counted in
            // the scene.
            var props = GameScene.Prefabs.Obstacles.Select(o => o.name + "(Clone)").ToArray();
            Start("sections", "click CreateTestSection");
            // One section gives 20 road clones and some buildings but no zombies or props; the
            // second section adds exactly one prop.
            Assert.Equal(20, Count("SectionRoad(Clone)"));
            Assert.True(Count("SectionBuilding1(Clone)") + Count("SectionBuilding2(Clone)") + Count("SectionBuilding3(Clone)") > 0);
            Assert.Equal(0, Count("Zombie(Clone)") + props.Sum(Count));
            Run("click CreateTestSection");
            Assert.Equal(1, props.Sum(Count));
            string output = Run("click CreateTestSection", "click CreateTestSection");
            Assert.Contains("disposing section", output);
            // After four sections the generator keeps only the last three, so 3 × 20 = 60 roads
            // remain and the log reports the disposal.
            Assert.Equal(3, ((IList)Find<RoadSectionGenerator>().Get("_sections")).Count);
            Assert.Equal(60, Count("SectionRoad(Clone)"));
            // The fifth section disposes the second, the first with props: they go with it.
            Run("click CreateTestSection");
            Assert.All(Host.Find("Zombie(Clone)").Concat(props.SelectMany(Host.Find)), o => Assert.True(o.transform.position.z >= 200f));

            var sections = Host.Find("RoadSection(Clone)");
            // Four RoadSection clones sit 100 apart from 0; after 10 s of driving, the one at 0
            // has been moved forward to 400.
            Assert.Equal(new[] { 0f, 100f, 200f, 300f }, sections.Select(s => s.transform.position.z).OrderBy(z => z));
            Run("click Start", "wait 10");
            Assert.Equal(new[] { 100f, 200f, 300f, 400f }, sections.Select(s => s.transform.position.z).OrderBy(z => z));

            foreach (var block in new[] { "Block01", "Block02" })
                Assert.InRange(Host.Find(block).Single().transform.childCount, 7, 12);
        }

        [Fact]
        public void Tools_EveryCharacterChangesType_SpawnerArrangerAndCameraStep()
        {
            Start("tools", "click SpawnZombie");
            // SpawnZombie leaves four characters; their sorted skins have to survive every type
            // change.
            var skins = Chars().Select(c => c.Skin).OrderBy(s => s).ToArray();
            Assert.Equal(4, skins.Length);
            foreach (var type in new[] { CharType.Ragdoll, CharType.Simple, CharType.AttackDriver, CharType.AttackZombie })
            {
                // Button names say "Animated" where the enum says "Attack", e.g. AttackDriver
                // clicks ToAnimatedDriver.
                Run("click To" + type.ToString().Replace("Attack", "Animated"), "wait 0.2");
                if (type == CharType.AttackDriver) // each driver's button: one bullet icon per pistol bullet
                    Assert.Equal(Enumerable.Repeat(6, 4), Host.Texts().Where(t => t.Key == "BulletsLeft").Select(t => t.Value.Split("name=\"Bullet\"").Length - 1));
                var chars = Chars();
                Assert.All(chars, c => Assert.Equal(type, c.CurrentType));
                Assert.Equal(skins, chars.Select(c => c.Skin).OrderBy(s => s));
            }
            // None of the type changes logged an engine error.
            Assert.Empty(EngineHost.Errors);

            Run("click SpawnDriver", "click StepRight");
            var driver = Host.Find("WaitingDriver(Clone)").Single().transform.position;
            Assert.InRange(driver.x, -10f, 10f);
            Assert.InRange(driver.z, 8f, 16f);
            // After SpawnDriver and StepRight, the driver stands within x -10..10 and z 8..16, and
            // the camera is at x -10.
            Assert.Equal(-10f, Camera.main.transform.position.x);

            var props = Host.Find("PropArrangement").Single().GetComponentsInChildren<MeshRenderer>()
                .OrderBy(r => r.transform.position.x).ToArray();
            // Sorted by x, the first prop is at 0 and each one is at least as big as the one
            // before, spaced by 1 plus that one's bounds magnitude, e.g. at 0 with size 3 the next
            // is at 4.
            Assert.Equal(0f, props[0].transform.position.x);
            for (int i = 1; i < props.Length; i++)
            {
                Assert.True(props[i].bounds.size.magnitude >= props[i - 1].bounds.size.magnitude);
                Assert.Equal(props[i - 1].transform.position.x + 1 + props[i - 1].bounds.size.magnitude, props[i].transform.position.x, 3);
            }
            Assert.All(props, r => Assert.NotNull(r.GetComponent<BoxCollider>()));
            // Each prop has a box collider, and its Size is 2 when its bounds magnitude is over 5,
            // else 1.
            Assert.All(props, r => Assert.Equal(r.bounds.size.magnitude > 5f ? 2 : 1, r.GetComponent<CollideableProp>().Size));
        }

        /// <summary>
        /// Returns every live CharTransformer in engine order, so callers sort the skins before
        /// comparing.
        /// </summary>
        static CharTransformer[] Chars() { return UnityEngine.Object.FindObjectsOfType<CharTransformer>(); }
    }
}
