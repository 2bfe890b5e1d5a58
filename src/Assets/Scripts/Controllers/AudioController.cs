/*
 * Plays one-off sound effects by instantiating SoundEffectPrefab, taking its AudioSource,
 * assigning a clip and starting it. The array overloads first choose one clip with PickRandom.
 * Awake stores the component in the static Instance, so the most recently woken controller is the
 * one reached through it.
 */
using Assets.GameBase;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class AudioController : MonoBehaviour
    {
        public static AudioController Instance;
        public UnityEngine.GameObject SoundEffectPrefab;


        public AudioClip[] Hit;
        public AudioClip[] Growl;
        public AudioClip[] Crash;

        public AudioClip[] MeatSlap;
        public AudioClip Coin;


        public AudioClip CarIgnite;
        public AudioClip CarStart;
        public AudioClip Pickup;
        public AudioClip[] ZombieHitPerMulti;
        public AudioClip[] Invincible;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// A randomly chosen clip is started on a new sound object and then set to loop. Nothing
        /// here stops it again.
        /// </summary>
        private void Play(AudioClip[] list, float duration)
        {
            var source = Play(list.PickRandom());
            source.loop = true;
        }

        private void Play(AudioClip[] list, Vector3 pos)
        {
            Play(list.PickRandom(), pos);
        }

        /// <summary>
        /// The sound object is placed at pos, while Play(AudioClip) leaves it at the prefab's own
        /// stored position.
        /// </summary>
        void Play(AudioClip clip, Vector3 pos)
        {
            var go = Instantiate(SoundEffectPrefab, pos, Quaternion.identity);
            // SoundEffectPrefab must carry an AudioSource on its root, or the next line fails.
            var source = go.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }

        private void Play(AudioClip[] list)
        {
            Play(list.PickRandom());
        }

        /// <summary>
        /// The source is returned so the looping overload can change it after playback has begun.
        /// </summary>
        private AudioSource Play(AudioClip clip)
        {
            var go = Instantiate(SoundEffectPrefab);
            var source = go.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            return source;
        }
    }
}
