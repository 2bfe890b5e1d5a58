// Stand-in for DOTween (DG.Tweening): the hidden object that advances the running tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Created on demand (DontDestroyOnLoad); when it was destroyed (the host's reset), the old
    /// tweens are dropped and a new runner is made.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private static readonly List<Tween> _tweens = new List<Tween>();

        private static void Ensure()
        {
            if (_instance != null) return;
            _tweens.Clear();
            var go = new GameObject("[DOTween]");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<TweenRunner>();
        }

        internal static void Add(Tween t)
        {
            Ensure();
            if (!_tweens.Contains(t)) _tweens.Add(t);
        }

        /// <summary>Host hook (for EngineHost.Reset): drops every tween.</summary>
        internal static void ResetState()
        {
            _tweens.Clear();
            _instance = null;
        }

        internal static void Remove(Tween t)
        {
            _tweens.Remove(t);
        }

        private void Update()
        {
            if (_instance != this) return;
            float dt = Time.deltaTime;
            foreach (var t in _tweens.ToArray())
            {
                if (!t.Advance(dt)) _tweens.Remove(t);
            }
        }
    }
}
