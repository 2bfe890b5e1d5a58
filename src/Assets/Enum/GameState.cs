/*
 * Phases of the game's StateMachine<GameState>, covering menus, shop, dice, driving, warehouse
 * stops, fighting and game over.
 */
namespace Assets.Enum
{
    public enum GameState
    {
        Start,
        Driving,
        Crashing,
        Fighting,
        GameOver,
        Pause,
        Settings,
        Shop,
        Upgrades,
        Camp,
        DiceStart,
        DiceThrowing,
        DiceWin,
        Accelerating,
        BrakingAtWarehouse,
        StoppedAtWarehouse,
        FinishedAtWarehouse,
        Attack,
        Menu
    }
}
