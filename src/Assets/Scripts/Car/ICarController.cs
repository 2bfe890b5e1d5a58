/*
 * Contract for a car: start and stop driving, report distance, speed and damage, expose its state
 * machine and game object, and manage its drivers.
 */
using Assets.Enum;
using MonsterLove.StateMachine;
using UnityEngine;

namespace Assets.Scripts.Car
{
    /// <summary>
    /// Handlers get the health after the hit together with the maximum, so they can compute a
    /// ratio.
    /// </summary>
    public delegate void Collided(CollideableProp.CollisionTypeEnum collisionType, CollideableProp.CollisionEffectEnum collisionEffect, Vector3 collisionPoint, float newHealth, float maxHealth);

    public interface ICarController
    {
        event Collided OnCollided;

        void StartDriving();
        void StopDriving();

        float TotalDistance { get; }
        float Speed { get; }
        float Damage { get; }

        StateMachine<CarState> Fsm { get; }

        GameObject GameObject { get; }

        void ShowDrivers(bool visible, bool waiting);
        void SetDriverz(string[] driverIds, string[] weaponIds);
        GameObject[] GetDriverz();
        void SetTransparent(bool transparent);
    }
}
