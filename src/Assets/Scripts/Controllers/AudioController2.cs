/*
 * Plays clips in response to game events. Awake prewarms a pool of sound objects and subscribes
 * each AudioClipConfig's Play to its configured event through Events.AddListener. When an event
 * fires, the config works out the delays and a clip index, takes a pooled AudioClipPoolObject from
 * the controller's static Instance, and hands it itself, the index and the delay. Each config
 * keeps its own rotating clip index from one call to the next.
 */
using System;
using Assets._SYRILOR.Pool;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class AudioController2 : MonoBehaviour
    {
        public static AudioController2 Instance;

        public AudioClipConfig[] ClipConfigs;

        public StandardPool PrefabPool;
        public int PoolPrewarm = 10;



        void Awake()
        {
            Instance = this;
            // Prewarming comes before subscribing, so the pool is prepared before any event can
            // ask for a source.
            PrefabPool.Prewarm(PoolPrewarm);

            foreach (var clipConfig in ClipConfigs)
            {
                Events.AddListener(this, clipConfig.Event, clipConfig.Play);
            }
        }

        public AudioClipPoolObject GetNewAudioSource()
        {
            // Every source is spawned at the origin, whatever caused the event.
            return PrefabPool.Spawn<AudioClipPoolObject>(Vector3.zero);
        }

    }
    [Serializable]
    public class AudioClipConfig
    {
        public string Name;
        public EventEnum Event;
        public AudioClip[] Clips;
        public bool RandomizePitch;
        /// <summary>
        /// The Vector3 converts implicitly to Vector2, dropping z, so the default range is 1 to 1.
        /// </summary>
        public Vector2 PitchRange = new Vector3(1f,1f);
        [Tooltip("Each call will increase the clip index instead of randomizing it")]
        public bool IncreaseClipIndexPerCall;
        [Tooltip("Play all clips instead of just a random one by default")]
        public bool PlayAll;
        [Tooltip("Distance between clips when all are played")]
        public float PlayAllDistance = .1f;
        public float Volume = 1f;

        public float Delay;

        public bool Loop;
        public bool DespawnOnEvent;
        public EventEnum DespawnEvent;


        /// <summary>
        /// Starting at -1 makes the first rotating call play index 0. Without
        /// IncreaseClipIndexPerCall it stays -1 and is passed on as is.
        /// </summary>
        private int _clipIndex = -1;

        public void Play(object options)
        {
            if (!PlayAll)
            {
                _submitPlay(Delay);
            }
            else
            {
                // Once set by a PlayAll call, this flag stays on, so any later single play also
                // rotates.
                IncreaseClipIndexPerCall = true;

                for (int i = 0; i < Clips.Length; i++)
                {
                    // Delay is not added here. With 3 clips and the default spacing, the clips are
                    // submitted at 0, 0.1 and 0.2 seconds.
                    _submitPlay(i * PlayAllDistance);
                }
            }
        }

        /// <summary>
        /// The index is advanced and wrapped before a source is requested. With 3 clips, successive
        /// calls give 0, 1, 2, 0.
        /// </summary>
        private void _submitPlay(float delay = 0)
        {
            if (IncreaseClipIndexPerCall)
            {
                _clipIndex++;
                if (_clipIndex >= Clips.Length)
                {
                    _clipIndex = 0;
                }
            }

            var newSource = AudioController2.Instance.GetNewAudioSource();
            newSource.Play(this, _clipIndex, delay);
        }
    }
}
