/*
 * Coordinates a car's behaviour components through a state machine that starts in Waiting. Awake
 * collects the driving, input, collision and driver components and subscribes to collision events.
 * Each collision is passed on to OnCollided and then turned into state changes (Squish to
 * Rotating, StopLine to Braking, zero health to Crash), driving effects or pickup effects. The
 * state machine runs methods named like Crash_Enter by convention, and Fsm_Changed toggles input,
 * triggers animation and posts events. Update applies pending lane switches, animates yaw and
 * moves Braking to Stopped once speed reaches zero. Timed effects use Invoke with method names as
 * strings, so renaming those methods silently breaks them.
 */
using UnityEngine;
using System;
using MonsterLove.StateMachine;
using Assets.Enum;
using DG.Tweening;
using Assets.Scripts.Car;

namespace Assets.Scripts.Car
{
    public class CarControllerBasic : MonoBehaviour, ICarController
    {
        /// <summary>
        /// Seconds the Rotating state lasts before EndCarRotation returns the car to Driving.
        /// </summary>
        private const float CarRotatingDuration = 0.7f;

        private CarBasicDrivingBehavior _drivingBehavior;
        private CarInputBehavior _inputBehavior;
        private CarCollisionBehavior _collisionBehaviour;
        private CarDriverzBehavior _driverzBehaviour;
        private Vector3 _shieldScale;
        /// <summary>
        /// Collision point of the last stop line; it is set before the switch to Braking so that
        /// Braking_Enter can pass it to Brake.
        /// </summary>
        private Vector3 _stopTarget;
        private float _lastPenalty;
        /// <summary>
        /// Asked for the penalty of a candidate lane; a lane switch is refused when that penalty is
        /// above 5.
        /// </summary>
        public DrivingBoundaries Boundaries;
        public GameObject ShieldMesh;

        /// <summary>
        /// Penalty that Boundaries reports for the current lane, refreshed after each accepted lane
        /// switch.
        /// </summary>
        public float _penalty;
        /// <summary>
        /// Maximum degrees per second that the yaw may turn toward _targetRotation while Driving.
        /// </summary>
        public float SwitchLaneAnimSpeed = 1f;
        /// <summary>
        /// Seconds after the last lane switch before the yaw target falls back to 0.
        /// </summary>
        public float SwitchLaneResetDuration = 1f;
        private Animator _anim;
        /// <summary>
        /// Yaw target in degrees: -10 after a left switch, 10 after a right switch, otherwise 0.
        /// </summary>
        private float _targetRotation;
        private float _lastLaneSwitch;
        private MeshRenderer _mesh;
        MeshRenderer _carMesh;

        #region Events

        /// <summary>
        /// Raised with every collision before this controller reacts, so subscribers also see the
        /// collision that causes a crash.
        /// </summary>
        public event Collided OnCollided;
        #endregion

        /// <summary>
        /// The waiting flag only matters when showing; hiding ignores it.
        /// </summary>
        void ICarController.ShowDrivers(bool visible, bool waiting)
        {
            if (visible)
            {
                _driverzBehaviour.ShowDriverz(waiting);
            }
            else
            {
                _driverzBehaviour.HideDriverz();
            }
        }

        void ICarController.SetDriverz(string[] ids, string[] weaponIds)
        {
            _driverzBehaviour.SetDriverz(ids, weaponIds);
        }

        GameObject[] ICarController.GetDriverz()
        {
            return _driverzBehaviour.GetDriverz();
        }

        /// <summary>
        /// Created in Awake; the state machine finds the enter and exit handlers in this class by
        /// their names.
        /// </summary>
        public StateMachine<CarState> Fsm { get; private set; }

        // Use this for initialization
        void Start()
        {
            // The shield's scale is read before the shield is hidden.
            _shieldScale = ShieldMesh.transform.localScale;
            ShieldMesh.SetActive(false);

            // Instances spawned from a prefab carry "(Clone)" in their name; stripping it gives
            // the save-game key, so "Car(Clone)" looks up "Car".
            string lookup = name.Replace("(Clone)", string.Empty);
            UpgradeItem item = GameManager.Instance.SaveGame.GetItem(UpgradeItemType.Car, lookup);
            var upgrader = GetComponent<CarUpgradeList>();
            // Applies every upgrade up to the level stored in the save.
            upgrader.ApplyTillLevel(item.Level);
        }

        public void SetTransparent(bool transparent)
        {
            // One shared material goes to every active child renderer; inactive children are
            // skipped because includeInactive is false.
            Material material = transparent ? PrefabList.Instance.CarTransparentMaterial : PrefabList.Instance.CarMaterial;
            MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>(false);

            foreach (MeshRenderer mesh in meshes)
                mesh.material = material;
        }

        public float TotalDistance
        {
            get { return _drivingBehavior.DistanceTravelled; }
        }

        public float Speed
        {
            get { return _drivingBehavior.Speed; }
        }

        public float Damage
        {
            get { return _collisionBehaviour.Health; }
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        void Awake()
        {
            _anim = GetComponentInChildren<Animator>();
            // Initial state Waiting; input stays disabled below until StartDriving or a change to
            // Driving turns it on.
            Fsm = MonsterLove.StateMachine.StateMachine<CarState>.Initialize(this, CarState.Waiting);
            Fsm.Changed += Fsm_Changed;

            _drivingBehavior = GetComponent<CarBasicDrivingBehavior>();
            _inputBehavior = GetComponent<CarInputBehavior>();
            _collisionBehaviour = GetComponent<CarCollisionBehavior>();
            _driverzBehaviour = GetComponent<CarDriverzBehavior>();
            _collisionBehaviour.OnCollided += _collisionBehaviour_OnCollided;
            _inputBehavior.enabled = false;

            // Keeps only the first child MeshRenderer that is found.
            _carMesh = GetComponentInChildren<MeshRenderer>();
        }

        /// <summary>
        /// Runs after each state change. Driving enables input and fires the StartDriving trigger,
        /// Braking disables input, and Crash only posts an event. Other states do nothing here.
        /// </summary>
        void Fsm_Changed(CarState state)
        {
            switch (state)
            {
                case CarState.Driving:
                    _inputBehavior.enabled = true;
                    _anim.SetTrigger("StartDriving");
                    Events.Post(this, EventEnum.CarDriving);
                    break;
                case CarState.Braking:
                    Events.Post(this, EventEnum.CarBraking);
                    _inputBehavior.enabled = false;
                    break;
                case CarState.Crash:
                    Events.Post(this, EventEnum.CarCrashing);
                    break;
            }
        }

        void Driving_Enter()
        {

        }

        void Shrink()
        {
            // Squeezes the width to 30% over 1 s; the unshrink is scheduled at 1.5 s, so the car
            // stays narrow for about 0.5 s after the bounce ends.
            transform.DOScaleX(0.3f, 1f).SetEase(Ease.OutBounce).Play();
            Invoke("Unshrink", 1.5f);
        }

        void Unshrink()
        {
            transform.DOScaleX(1f, 1f).SetEase(Ease.InBounce).Play();
        }

        /// <summary>
        /// Forward driving and input stop for the jump; the tween moves 50 units forward in one
        /// 5-unit-high arc over 2 s, and EndJump is scheduled to fire as it lands.
        /// </summary>
        void Jump()
        {
            _drivingBehavior.StopDriving();
            _inputBehavior.enabled = false;
            transform.DOJump(transform.position + new Vector3(0f, 0f, 50f), 5f, 1, 2f).Play();
            Invoke("EndJump", 2f);
        }

        void EndJump()
        {
            // A crash or a stop line during the jump has ended driving for good.
            if (Fsm.State == CarState.Crash || Fsm.State == CarState.Braking || Fsm.State == CarState.Stopped)
            {
                return;
            }
            // StartDriving resets TopSpeed, the speed multiplier and Speed (to TopSpeed/25), so a
            // jump gives up any speed gained before it.
            _drivingBehavior.StartDriving();
            _inputBehavior.enabled = true;
        }

        void Rocket()
        {
            // The rocket appears one unit above the car.
            Instantiate(PrefabList.Instance.Rocket, transform.position + Vector3.up, Quaternion.identity);
        }

        void Invincible()
        {
            _collisionBehaviour.Invincible = true;
            // A second pickup replaces the first one's end, so it lasts its own 7 s.
            CancelInvoke("InvincibleEnd");
            Invoke("InvincibleEnd", GameConstants.InvincibleDuration);
        }

        void InvincibleNearEnd()
        {

        }

        void InvincibleEnd()
        {
            _collisionBehaviour.Invincible = false;
        }

        void Rotating_Enter()
        {
            // Input stays off while spinning, and the return to Driving is scheduled after
            // CarRotatingDuration.
            _inputBehavior.enabled = false;
            Invoke("EndCarRotation", CarRotatingDuration);
        }

        void Rotating_Exit()
        {
            // Undoes the spin from ProcessAnimations and re-enables input for whichever state
            // comes next.
            transform.rotation = Quaternion.identity;
            _inputBehavior.enabled = true;
        }

        void EndCarRotation()
        {
            // If a crash or a stop line changed the state during the spin, the timer does nothing.
            if (Fsm.State != CarState.Rotating)
            {
                return;
            }

            Fsm.ChangeState(CarState.Driving);
        }

        /// <summary>
        /// Each check below is a separate if, so one collision can trigger several reactions. An
        /// obstacle that takes health to zero both costs 3 speed and leads to Crash. The health
        /// check comes last, so Crash replaces a Rotating or Braking state set earlier in the same
        /// call.
        /// </summary>
        void _collisionBehaviour_OnCollided(CollideableProp.CollisionTypeEnum collisionType, CollideableProp.CollisionEffectEnum collisionEffect, Vector3 collisionPoint, float newHealth, float maxHealth)
        {
            if (OnCollided != null)
            {
                OnCollided(collisionType, collisionEffect, collisionPoint, newHealth, maxHealth);
            }

            if (collisionEffect == CollideableProp.CollisionEffectEnum.Squish)
            {
                Fsm.ChangeState(CarState.Rotating);
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.StopLine)
            {
                // Stored before ChangeState because Braking_Enter reads it at once.
                _stopTarget = collisionPoint;
                Fsm.ChangeState(CarState.Braking);
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Obstacle || collisionType == CollideableProp.CollisionTypeEnum.Zombie)
            {
                // Takes 3 off the current speed; the driving behaviour then accelerates back
                // toward its top speed.
                _drivingBehavior.HitObstacle(3f);
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Obstacle)
            {
                Events.Post(this, EventEnum.HitObstacle);
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Zombie)
            {
                Events.Post(this, EventEnum.ZombieHitOnRoad);
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.SpeedUp)
            {
                // Speed pickups move the speed multiplier up or down by one step, within its range
                // of 0 to 2.
                _drivingBehavior.SpeedUp();
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.SpeedDown)
            {
                _drivingBehavior.SpeedDown();
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Invincible)
            {
                Events.Post(this, EventEnum.PickupInvincible);
                Events.Post(this, EventEnum.Pickup);
                Invincible();
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Jump)
            {
                Events.Post(this, EventEnum.PickupJump);
                Events.Post(this, EventEnum.Pickup);
                Jump();
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Rocket)
            {
                Events.Post(this, EventEnum.PickupRocket);
                Events.Post(this, EventEnum.Pickup);
                Rocket();
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Shrink)
            {
                Events.Post(this, EventEnum.PickupShrink);
                Events.Post(this, EventEnum.Pickup);
                Shrink();
            }

            if (collisionType == CollideableProp.CollisionTypeEnum.Coin)
            {
                Events.Post(this, EventEnum.PickupCoin);
                Events.Post(this, EventEnum.Pickup);
            }

            if (newHealth <= 0f)
            {
                // The crash point is stored globally before the state change.
                GameManager.Instance.CrashPoint = collisionPoint;
                Fsm.ChangeState(CarState.Crash);
            }
        }

        /// <summary>
        /// Stops forward motion and turns off collision handling, so no further hits are
        /// registered. The drivers are thrown with a force of 250 plus the current speed.
        /// </summary>
        void Crash_Enter()
        {
            _drivingBehavior.StopDriving();
            _collisionBehaviour.enabled = false;
            _inputBehavior.enabled = false;
            _driverzBehaviour.ThrowDriverz(250f + Speed, 0.5f);
        }

        /// <summary>
        /// Clears the yaw target. Brake sets TopSpeed to 0, which makes the driving behaviour glide
        /// to _stopTarget and then set Speed to 0.
        /// </summary>
        void Braking_Enter()
        {
            _targetRotation = 0f;
            _drivingBehavior.Brake(_stopTarget);
            _inputBehavior.enabled = false;
        }

        void Update()
        {
            ProcessInputs();
            ProcessAnimations();

            // Speed becomes exactly 0 only when the driving behaviour reaches the stop target, so
            // this ends Braking at the stop line.
            if (Fsm.State == CarState.Braking && Speed == 0)
            {
                Fsm.ChangeState(CarState.Stopped, StateTransition.Safe);
            }
        }

        void ProcessAnimations()
        {
            if (Fsm.State == CarState.Rotating)
            {
                // Spins 500 degrees per second about the car's own up axis, about 350 degrees over
                // the 0.7 s rotation.
                transform.Rotate(Vector3.up * Time.deltaTime * 500f, Space.Self);
            }

            if (Fsm.State == CarState.Driving)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(new Vector3(0f, _targetRotation)), SwitchLaneAnimSpeed * Time.deltaTime);

                // Resets the yaw target once the last switch is older than
                // SwitchLaneResetDuration; with the defaults, 1 s after the switch.
                if (_targetRotation != 0f && _lastLaneSwitch < Time.time - SwitchLaneResetDuration)
                {
                    _targetRotation = 0f;
                }
            }
        }

        /// <summary>
        /// Passes the penalty to input every call, but moves the car only when the penalty has
        /// changed. Above 4 the car is raised and rolled: a penalty of 5 gives y 0.05 and a roll of
        /// 350 degrees. When Lane is above 10 both are mirrored to y -0.05 and a roll of 10
        /// degrees. At 4 or below, height and roll go back to 0.
        /// </summary>
        void ProcessPenalties()
        {
            _inputBehavior.ApplyPenalty(_penalty);

            if (_lastPenalty != _penalty)
            {
                _lastPenalty = _penalty;


                if (_penalty > 4f)
                {
                    float yDelta = 0.01f * _penalty;
                    float zRotation = 360f - (_penalty * 2f);

                    if (_drivingBehavior.Lane > 10f)
                    {
                        yDelta *= -1f;
                        zRotation = (_penalty * 2f);
                    }

                    var pos = transform.position;
                    pos.y = yDelta;
                    transform.position = pos;

                    transform.rotation = Quaternion.AngleAxis(zRotation, Vector3.forward);
                }
                else
                {
                    var pos = transform.position;
                    pos.y = 0f;
                    transform.position = pos;

                    transform.rotation = Quaternion.AngleAxis(0f, Vector3.forward);
                }
            }
        }

        void ProcessInputs()
        {
            if (_inputBehavior.IsDirty)
            {
                // The candidate lane's x is doubled to match the Lane scale (x * 2) that
                // Boundaries is queried with elsewhere.
                var target = _drivingBehavior.GetAdjacentLane(_inputBehavior.CurrentDirection);
                var targetPenalty = Boundaries.GetPenalty(target.x * 2f);

                // A refused move returns before ResetDirtyFlag, so the request stays pending and
                // is checked again each frame.
                if (targetPenalty > 5f)
                {
                    return;
                }

                _drivingBehavior.SwitchLane(_inputBehavior.CurrentDirection);

                _targetRotation = _inputBehavior.CurrentDirection == Direction.Left ? -10 : 10;
                _lastLaneSwitch = Time.time;
                _inputBehavior.ResetDirtyFlag();

                _penalty = Boundaries.GetPenalty(_drivingBehavior.Lane);
            }
        }

        /// <summary>
        /// Driving and input start before the state change; the Driving handler then enables input
        /// again, fires the animation trigger and posts CarDriving.
        /// </summary>
        public void StartDriving()
        {
            _drivingBehavior.StartDriving();
            _inputBehavior.enabled = true;
            Fsm.ChangeState(CarState.Driving);
        }

        /// <summary>
        /// Fsm_Changed has no case for Stopped, so input keeps whatever enabled state it had.
        /// </summary>
        public void StopDriving()
        {
            _drivingBehavior.StopDriving();
            Fsm.ChangeState(CarState.Stopped);
        }
    }
}
