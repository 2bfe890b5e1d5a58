// Stand-in for DOTween (DG.Tweening): the shortcut tweens on engine components (transform, light).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// This stub's DOMove and DOJump have no snapping argument, which DOTween offers as an
        /// optional last parameter, so positions here are never rounded to whole values.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var start = target.position;
                return t => target.position = Tweener.Lerp(start, endValue, t);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var start = target.localScale;
                return t => target.localScale = Tweener.Lerp(start, endValue, t);
            });
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.localScale.x;
                return t =>
                {
                    var s = target.localScale;
                    s.x = Tweener.Lerp(start, endValue, t);
                    target.localScale = s;
                };
            });
        }

        /// <summary>
        /// Moves to endValue over the duration (evenly) while hopping numJumps times, jumpPower high.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            if (numJumps < 1) numJumps = 1;
            var move = new Tweener(target, duration, () =>
            {
                var start = target.position;
                return t =>
                {
                    var p = Tweener.Lerp(start, endValue, t);
                    if (t != 1f)
                    {
                        float hop = (t * numJumps) % 1f;
                        p.y += 4f * jumpPower * hop * (1f - hop);
                    }
                    target.position = p;
                };
            });
            move.ease = Ease.Linear;
            var seq = DOTween.Sequence();
            seq.Insert(0f, move);
            return seq;
        }

        public static Tweener DOIntensity(this Light target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.intensity;
                return t => target.intensity = Tweener.Lerp(start, endValue, t);
            });
        }
    }
}
