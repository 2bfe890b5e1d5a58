/*
 * Activation is deferred through one lazily created scene object. It keeps pending pairs of object
 * and time and activates each object once Time.time reaches its time. Calling StartAnimation again
 * before that moment restarts the delay.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets._syriLor.Interfaces
{
    /// <summary>
    /// StartAnimation hides the object and shows it again after Delay seconds. The wait runs on a
    /// helper object of the scene, since an inactive object runs nothing itself.
    /// </summary>
    public class ShowDelayedAnimatable : MonoBehaviour, IAnimatable
    {
        public float Delay = 0.5f;

        public void StartAnimation()
        {
            // A zero or negative delay shows the object at once, without the helper.
            if (Delay <= 0)
            {
                gameObject.SetActive(true);
                return;
            }
            gameObject.SetActive(false);
            DelayedActivator.Get().Add(gameObject, Time.time + Delay);
        }

        public class DelayedActivator : MonoBehaviour
        {
            /// <summary>
            /// Unity's == null is true once the helper is destroyed, so Get then builds a new one.
            /// The old helper's pending entries are lost with it.
            /// </summary>
            private static DelayedActivator _instance;
            private readonly List<KeyValuePair<GameObject, float>> _pending = new List<KeyValuePair<GameObject, float>>();

            public static DelayedActivator Get()
            {
                if (_instance == null)
                {
                    _instance = new GameObject("DelayedActivator").AddComponent<DelayedActivator>();
                }
                return _instance;
            }

            public void Add(GameObject go, float time)
            {
                // Each object has only one entry, so the latest call's time wins.
                _pending.RemoveAll(p => p.Key == go);
                _pending.Add(new KeyValuePair<GameObject, float>(go, time));
            }

            void Update()
            {
                // The loop walks backwards, so RemoveAt does not skip the following entry.
                for (int i = _pending.Count - 1; i >= 0; i--)
                {
                    // Objects destroyed while waiting are dropped without being activated.
                    if (_pending[i].Key == null)
                    {
                        _pending.RemoveAt(i);
                    }
                    else if (Time.time >= _pending[i].Value)
                    {
                        GameObject go = _pending[i].Key;
                        _pending.RemoveAt(i);
                        go.SetActive(true);
                    }
                }
            }
        }
    }
}
