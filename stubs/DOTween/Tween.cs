// Stand-in for DOTween (DG.Tweening): a small working replacement; tweens advance with the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// A value change over time. Created playing; advanced by Time.deltaTime each frame until its
    /// duration is reached, where it lands exactly on the end value.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal float position;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool started;
        internal bool autoKill = true;
        internal bool killed;
        internal Sequence parent;

        internal Ease ease = Ease.OutQuad;
        internal float amplitude = float.NaN;
        internal float period;

        internal abstract float FullDuration { get; }

        /// <summary>Captures the start values, once, when the tween first runs.</summary>
        internal abstract void Startup();

        /// <summary>Puts the animated values at the given time (0..FullDuration).</summary>
        internal abstract void ApplyAt(float time);

        /// <summary>True once the animated object was destroyed; the tween then stops.</summary>
        internal abstract bool TargetLost { get; }

        internal float EaseAt(float time)
        {
            float d = FullDuration;
            if (d <= 0f || time >= d) return 1f;
            if (time <= 0f) return 0f;
            return EaseMath.Evaluate(ease, time / d, amplitude, period);
        }

        /// <summary>Advances a top-level tween; returns false once it stops being active.</summary>
        internal bool Advance(float dt)
        {
            if (TargetLost) return false;
            if (!isPlaying) return !isComplete;
            if (!started)
            {
                Startup();
                started = true;
            }
            position += dt;
            if (position >= FullDuration)
            {
                position = FullDuration;
                ApplyAt(position);
                isPlaying = false;
                isComplete = true;
                killed = autoKill;
                return false;
            }
            ApplyAt(position);
            return true;
        }

        internal void Rewind()
        {
            if (started && !TargetLost) ApplyAt(0f);
            position = 0f;
            isComplete = false;
        }
    }

    /// <summary>A tween of one value from its start (read when it first runs) to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _startup;
        private readonly UnityEngine.Object _target;
        private Action<float> _apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            _target = target;
            this.duration = duration;
            _startup = startup;
            TweenRunner.Add(this);
        }

        internal override float FullDuration { get { return duration; } }

        internal override bool TargetLost
        {
            get { return !ReferenceEquals(_target, null) && _target == null; }
        }

        internal override void Startup()
        {
            _apply = _startup();
        }

        internal override void ApplyAt(float time)
        {
            if (_apply == null) return;
            _apply(EaseAt(time));
        }

        // Lands exactly on the end value when t is exactly 1.
        internal static float Lerp(float a, float b, float t)
        {
            return t == 1f ? b : a + (b - a) * t;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return t == 1f ? b : new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }
    }

    /// <summary>Tweens placed on one timeline at given times; a sequence controls its children.</summary>
    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _children = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            ease = Ease.Linear;
            TweenRunner.Add(this);
        }

        internal override float FullDuration
        {
            get
            {
                float d = 0f;
                foreach (var c in _children) d = Mathf.Max(d, c.Key + c.Value.FullDuration);
                return d;
            }
        }

        internal override bool TargetLost { get { return false; } }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null) return this;
            TweenRunner.Remove(t);
            t.parent = this;
            t.isPlaying = false;
            _children.Add(new KeyValuePair<float, Tween>(atPosition, t));
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(float time)
        {
            foreach (var c in _children)
            {
                var child = c.Value;
                if (time < c.Key || child.TargetLost) continue;
                if (!child.started)
                {
                    child.Startup();
                    child.started = true;
                }
                child.position = Mathf.Min(time - c.Key, child.FullDuration);
                child.ApplyAt(child.position);
            }
        }

        internal void RewindChildren()
        {
            for (int i = _children.Count - 1; i >= 0; i--) _children[i].Value.Rewind();
        }
    }

    /// <summary>Creates tweens that have no component to extend.</summary>
    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float start = getter();
                return t => setter(Tweener.Lerp(start, endValue, t));
            });
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    /// <summary>Play, pause, restart and the duration of any tween.</summary>
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t == null || t.isComplete) return t;
            t.isPlaying = true;
            if (t.parent == null) TweenRunner.Add(t);
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.isPlaying = false;
            return t;
        }

        /// <summary>Goes back to the start (rewinding the values) and plays again; a killed tween does nothing.</summary>
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || t.killed) return;
            var seq = t as Sequence;
            if (seq != null) seq.RewindChildren();
            t.Rewind();
            t.isPlaying = true;
            if (t.parent == null) TweenRunner.Add(t);
        }

        public static float Duration(this Tween t)
        {
            return t == null ? 0f : t.FullDuration;
        }
    }

    /// <summary>Ease and kill settings.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>A tween is killed when it completes, unless this is set false.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>amplitude and period: of Elastic eases.</summary>
        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t == null) return t;
            t.ease = ease;
            t.amplitude = amplitude;
            t.period = period;
            return t;
        }
    }
}
