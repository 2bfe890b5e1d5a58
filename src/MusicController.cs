/*
 * Switches background music with the game state. Bind hooks the state machine's Changed event and
 * the PickupInvincible event. Each handled state keeps one AudioSource playing and stops the rest.
 * An invincible pickup raises the driving pitch to 1.2 until a delayed reset. Nothing reacts until
 * Bind has been called.
 */
using Assets;
using Assets.Enum;
using Assets.GameBase;
using MonsterLove.StateMachine;
using UnityEngine;
using UnityEngine.Events;


public class MusicController : MonoBehaviour, IGameStateDependent
{
    public AudioSource Start;
    public AudioSource Driving;
    public AudioSource Fighting;
    public AudioSource GameOver;


    private StateMachine<GameState> _gameFsm;

    public void Bind(StateMachine<GameState> GameFsm)
    {
        _gameFsm = GameFsm;
        _gameFsm.Changed += _gameFsm_Changed;
        Events.AddListener(this,EventEnum.PickupInvincible, ChangeDrivingMusicPitch);
    }

    void ChangeDrivingMusicPitch(object obj)
    {
        Driving.pitch = 1.2f;
        // Pitch returns to normal 7 seconds after the last pickup.
        CancelInvoke("ChangeDrivingMusicBack");
        Invoke("ChangeDrivingMusicBack", GameConstants.InvincibleDuration);
        
    }

    void ChangeDrivingMusicBack()
    {
        Driving.pitch = 1f;
    }

    private void _gameFsm_Changed(GameState obj)
    {
        // States not listed leave the music unchanged; Accelerating and Driving both keep Driving,
        // so moving between them does not restart it.
        switch (obj)
        {
            case GameState.Accelerating:
                StopOtherMusics(Driving);
                
                break;
            case GameState.Driving:
                StopOtherMusics(Driving);
                
                break;
            case GameState.Fighting:
                StopOtherMusics(Fighting);
                
                break;
            case GameState.Crashing:
                StopOtherMusics(GameOver);
                
                break;
        }
    }

    private void StopOtherMusics(AudioSource music)
    {
        // The other sources stop on each handled state change; the state's music plays on, or starts.
        foreach (var other in new[] { Start, Driving, Fighting, GameOver })
            if (other != music) other.Stop();
        // Start is only ever stopped here, never played.
        if (!music.isPlaying) music.Play();
    }
}
