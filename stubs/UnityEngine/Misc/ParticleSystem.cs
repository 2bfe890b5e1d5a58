// Stand-in for the Unity engine (UnityEngine.ParticleSystem and its modules): plain, state only, no particles.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;
            public MinMaxCurve(float constant) { constantMin = 0f; constantMax = constant; }
            public float constant { get { return constantMax; } set { constantMax = value; } }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct EmissionModule
        {
            internal ParticleSystem System;
            public MinMaxCurve rate { get { return System.emissionRate; } set { System.emissionRate = value; } }
            public MinMaxCurve rateOverTime { get { return rate; } set { rate = value; } }
            public bool enabled { get { return System.emissionEnabled; } set { System.emissionEnabled = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem System;
            public MinMaxCurve x { get { return System.velocity[0]; } set { System.velocity[0] = value; } }
            public MinMaxCurve y { get { return System.velocity[1]; } set { System.velocity[1] = value; } }
            public MinMaxCurve z { get { return System.velocity[2]; } set { System.velocity[2] = value; } }
        }

        public MinMaxCurve emissionRate = new MinMaxCurve(10f);
        public bool emissionEnabled = true;
        public MinMaxCurve[] velocity = new MinMaxCurve[3];
        public Color startColor = Color.white;
        public float startLifetime = 5f;
        public bool playOnAwake = true;
        private bool m_Playing;

        public EmissionModule emission { get { return new EmissionModule { System = this }; } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { System = this }; } }
        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { Each(withChildren, p => p.m_Playing = true); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { Each(withChildren, p => p.m_Playing = false); }
        public void Emit(int count) { }
        public void Clear() { }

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
