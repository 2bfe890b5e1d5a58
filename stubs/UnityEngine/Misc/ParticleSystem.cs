// Stand-in for the Unity engine (UnityEngine.ParticleSystem and its modules): plain, state only, no particles.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public float constantMax;
            public MinMaxCurve(float constant) { constantMax = constant; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem System;
            public MinMaxCurve rate { get { return System.emissionRate; } set { System.emissionRate = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem System;
            public MinMaxCurve z { get { return System.velocity[2]; } set { System.velocity[2] = value; } }
        }

        public MinMaxCurve emissionRate = new MinMaxCurve(10f);
        public MinMaxCurve[] velocity = new MinMaxCurve[3];
        public Color startColor = Color.white;
        public float startLifetime = 5f;
        public bool playOnAwake = true;
        private bool m_Playing;

        public EmissionModule emission { get { return new EmissionModule { System = this }; } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { System = this }; } }
        public bool isPlaying { get { return m_Playing; } }

        public void Play() { Play(true); }
        /// <summary>
        /// In this stub Play only sets the flag, and no particles are emitted or simulated;
        /// isPlaying stays true until Stop, even where the engine would finish on its own.
        /// </summary>
        public void Play(bool withChildren) { Each(withChildren, p => p.m_Playing = true); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Each(withChildren, p => p.m_Playing = false); }

        private void Each(bool withChildren, Action<ParticleSystem> act)
        {
            if (!withChildren) { act(this); return; }
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) act(p);
        }

        // Like the engine: a system with playOnAwake starts playing when enabled.
        private void OnEnable()
        {
            if (playOnAwake) m_Playing = true;
        }
    }
}
