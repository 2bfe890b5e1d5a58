/*
 * Implemented by objects that attach to the game's state machine.
 */
using Assets.Enum;
using MonsterLove.StateMachine;

interface IGameStateDependent
{
    void Bind(StateMachine<GameState> GameFsm);
}
