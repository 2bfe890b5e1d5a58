// Stand-in for the Unity engine (UnityEngine.AudioSource): plain, state only, no sound; play state follows Time.time.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private float m_SpatialBlend;

        // Play state: not copied by Instantiate.
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private bool m_Paused;
        [NonSerialized] private float m_StartTime;      // Time.time at which position 0 plays (later than now after PlayDelayed)
        [NonSerialized] private float m_PausedPosition;
        [NonSerialized] private float m_OneShotEnd;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public float spatialBlend { get { return m_SpatialBlend; } set { m_SpatialBlend = value; } }

        // The last clip given to PlayOneShot, and how many were given.
        public AudioClip lastOneShot { get; private set; }
        public int oneShotCount { get; private set; }

        private float Speed { get { return Math.Abs(m_Pitch) > 0.0001f ? Math.Abs(m_Pitch) : 0.0001f; } }

        // Playback position in seconds of the clip.
        public float time
        {
            get
            {
                if (m_Paused) return m_PausedPosition;
                if (!m_Playing || m_Clip == null) return 0f;
                float pos = Math.Max(0f, (Time.time - m_StartTime) * Speed);
                if (m_Loop && m_Clip.length > 0f) pos %= m_Clip.length;
                return Math.Min(pos, m_Clip.length);
            }
            set
            {
                if (m_Paused) m_PausedPosition = value;
                else m_StartTime = Time.time - value / Speed;
            }
        }

        // From Play until the clip's length has passed (scaled by pitch); a looping source plays until Stop.
        public bool isPlaying
        {
            get
            {
                if (!m_Paused && m_OneShotEnd > 0f && Time.time < m_OneShotEnd) return true;
                if (!m_Playing || m_Paused || m_Clip == null) return false;
                if (m_Loop) return true;
                return Time.time < m_StartTime + m_Clip.length / Speed;
            }
        }

        // Like the engine: an enabled source with playOnAwake and a clip starts playing (if the stand-in sends OnEnable to it).
        private void OnEnable()
        {
            if (m_PlayOnAwake && m_Clip != null && !m_Playing) Play();
        }

        public void Play() { PlayDelayed(0f); }

        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }

        public void PlayDelayed(float delay)
        {
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Time.time + Math.Max(0f, delay);
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            lastOneShot = clip;
            oneShotCount++;
            m_OneShotEnd = Math.Max(m_OneShotEnd, Time.time + clip.length / Speed);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = 0f;
        }

        public void Pause()
        {
            if (m_Paused || !isPlaying) return;
            m_PausedPosition = time;
            m_Paused = true;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            m_Paused = false;
            m_StartTime = Time.time - m_PausedPosition / Speed;
        }
    }
}
