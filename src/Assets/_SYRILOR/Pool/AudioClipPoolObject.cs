/*
 * Plays one clip of an AudioClipConfig on an AudioSource and hands the object back through its
 * PoolObject once a computed end time passes or the config's event is posted. Play records the
 * config, picks the clip, sets volume, loop and pitch, and stores the end time. Update polls that
 * time, and the event listener calls the same Release. Release clears the config first, so neither
 * path acts again until the next Play.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets._syriLor.Pool;
using UnityEngine;

namespace Assets._SYRILOR.Pool
{
    /// <summary>
    /// A pooled audio source playing one clip of an AudioClipConfig. It goes back to its pool when
    /// the clip is over (a looping clip never is), or when the config's DespawnEvent is posted.
    /// </summary>
    public class AudioClipPoolObject : MonoBehaviour
    {
        private AudioSource _source;
        private AudioClipConfig _config;
        /// <summary>
        /// -1 means no end time, either because nothing is playing or because the clip loops, so
        /// Update never releases it.
        /// </summary>
        private float _endTime = -1;
        /// <summary>
        /// Events this instance has subscribed to; the listener is kept when the object is reused
        /// from the pool, so each event is added only once per instance.
        /// </summary>
        private readonly List<EventEnum> _listening = new List<EventEnum>();

        public AudioSource Source
        {
            get
            {
                // The source is found or added on first use, so a prefab without an AudioSource
                // still plays.
                if (_source == null)
                {
                    _source = GetComponent<AudioSource>();
                    if (_source == null)
                    {
                        _source = gameObject.AddComponent<AudioSource>();
                    }
                }
                return _source;
            }
        }

        /// <summary>
        /// A clipIndex of -1 picks a random clip of the config; other indices wrap around.
        /// </summary>
        public void Play(AudioClipConfig config, int clipIndex, float delay)
        {
            _config = config;
            AudioClip clip = null;
            if (config.Clips != null && config.Clips.Length > 0)
            {
                clip = clipIndex < 0 ? config.Clips[Random.Range(0, config.Clips.Length)] : config.Clips[clipIndex % config.Clips.Length];
            }
            AudioSource source = Source;
            source.clip = clip;
            source.volume = config.Volume;
            source.loop = config.Loop;
            source.pitch = config.RandomizePitch ? Random.Range(config.PitchRange.x, config.PitchRange.y) : 1f;
            if (delay > 0)
            {
                source.PlayDelayed(delay);
            }
            else
            {
                source.Play();
            }
            // Real playing time is the clip length divided by the pitch. For example, a 2 s clip
            // at pitch 0.5 lasts 4 s. The 0.01 floor keeps a zero pitch from dividing by zero.
            // With no clip, the length is 0.
            float length = clip != null ? clip.length / Mathf.Max(0.01f, Mathf.Abs(source.pitch)) : 0f;
            // The delay is part of the end time. For example, a 2 s clip with a 1 s delay played
            // at time 10 ends at 13.
            _endTime = config.Loop ? -1 : Time.time + delay + length;

            if (config.DespawnOnEvent && !_listening.Contains(config.DespawnEvent))
            {
                EventEnum e = config.DespawnEvent;
                _listening.Add(e);
                // e is a local copy, so the lambda keeps this event's value.
                Events.AddListener(this, e, o => OnDespawnEvent(e));
            }
        }

        private void OnDespawnEvent(EventEnum e)
        {
            // Subscriptions outlive each Play, so an event posted while another config is playing
            // is ignored unless that config names the same event.
            if (_config != null && _config.DespawnOnEvent && _config.DespawnEvent == e)
            {
                Release();
            }
        }

        void Update()
        {
            if (_config != null && _endTime >= 0 && Time.time >= _endTime)
            {
                Release();
            }
        }

        private void Release()
        {
            // Clearing these first keeps Update and the event listener from releasing the object a
            // second time.
            _config = null;
            _endTime = -1;
            Source.Stop();
            PoolObject po = GetComponent<PoolObject>();
            if (po != null)
            {
                po.Despawn();
            }
            else
            {
                // Without a PoolObject, the object is destroyed.
                Destroy(gameObject);
            }
        }
    }
}
