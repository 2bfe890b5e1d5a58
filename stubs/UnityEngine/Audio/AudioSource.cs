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
        [SerializeField] private bool m_PlayOnAwake = true;

        // Play state: not copied by Instantiate.
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private float m_StartTime;      // Time.time at which position 0 plays (later than now after PlayDelayed)

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        private float Speed { get { return Math.Abs(m_Pitch) > 0.0001f ? Math.Abs(m_Pitch) : 0.0001f; } }

        // From Play until the clip's length has passed (scaled by pitch); a looping source plays until Stop.
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Clip == null) return false;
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

        public void PlayDelayed(float delay)
        {
            m_Playing = true;
            m_StartTime = Time.time + Math.Max(0f, delay);
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
