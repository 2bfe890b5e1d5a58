/*
 * Names the events the game raises, from UI clicks and pickups to crashes and shooting, and
 * declares a struct holding a pickup's position and credit amount.
 */
using UnityEngine;

namespace Assets
{
    public enum EventEnum
    {
        ButtonClicked,
        StartClicked,
        Pickup,
        PickupInvincible,
        PickupRocket,
        PickupCoin,
        PickupJump,
        PickupItem,
        UnlockedItem,
        PartAdded,
        GameOverSceneEnter,
        GameOverPanelFlyIn,
        ZombieHitOnRoad,
        CarCrashing,
        CarBraking,
        CarDriving,
        SwipeItem,
        ErrorOccured,
        RagdollStick,
        HitZombie,
        HitObstacle,
        PickupShrink,
        DriverFlyingMale,
        DriverFlyingFemale,
        DriverHitRoad,
        DriverEatenByZombie,
        ZombieGotShot,
        FightStart,
        FightEnd,
        TapButReloadRequired,
    }

    /// <summary>
    /// A value type, so each receiver gets its own copy of position and credits.
    /// </summary>
    public struct PickupItemArgs
    {
        public Vector3 Pos;
        public int Credits;
    }
}
