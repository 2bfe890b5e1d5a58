/*
 * Plays engine clips chosen by car speed and raises driving-music pitch at higher speed. Awake
 * subscribes to car events and starts a quarter-second poll. A driving event fetches the car
 * controller and enables playback, and crash or brake events stop it. The poll acts only while
 * playing, because _car is set only in StartSound.
 */
using Assets;
using Assets.Scripts.Car;
using UnityEngine;

public class CarEngineSound : MonoBehaviour
{
    public AudioClip[] ClipByRpm;
    private ICarController _car;

    private AudioSource _source;
    private int _clipIndex;
    private int _maxClipIndex;
    private bool _playing;
    [Tooltip("10kmh / x = index for sound")]
    public float SpeedDivider = 10f;
    public AudioSource DrivingMusic;

	// Use this for initialization
	void Awake ()
	{
        _source = GetComponent<AudioSource>();
        Events.AddListener(this, EventEnum.CarDriving, StartSound);
        Events.AddListener(this, EventEnum.CarCrashing, StopSound);
        Events.AddListener(this, EventEnum.CarBraking, StopSound);
        InvokeRepeating("UpdatePerSecond", 1f, 0.25f);
	}

    void StartSound(object options)
    {
        _clipIndex = 0;
        _maxClipIndex = ClipByRpm.Length;
        _car = PlaySceneController.Instance.GetCarController();
        _playing = true;

    }

    void StopSound(object options)
    {
        _playing = false;
        _source.Stop();
    }

    void UpdatePerSecond()
    {
        if (_playing)
        {
            // Speed 35 with divider 10 gives index 3, clamped to the last clip.
            var index = Mathf.Clamp((int)(_car.Speed / SpeedDivider), 0, _maxClipIndex - 1);
            // Also restarts the same clip once it finishes playing.
            if (index != _clipIndex || !_source.isPlaying) ChangeClip(index);
            ChangeMusicPitch(_car.Speed);
        }
    }

    private void ChangeClip(int index)
    {
        _source.clip = ClipByRpm[index];
        _clipIndex = index;
        _source.Play();
    }

    private void ChangeMusicPitch(float carSpeed)
    {
        // Above speed 50, pitch rises 1/500 per unit, capped at +0.2: speed 150 gives 1.2.
        var dif = carSpeed - 50;
        var newPitch = 1f;
        if (dif > 0)
        {
            newPitch += Mathf.Clamp(dif / 500, 0, 0.2f);
        }
        DrivingMusic.pitch = newPitch;
    }
}
