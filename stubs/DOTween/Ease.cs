// Stand-in for DOTween (DG.Tweening): the ease kinds and their curves (the standard easing equations).
using System;

namespace DG.Tweening
{
    /// <summary>
    /// This stub lists only six ease kinds; DOTween's Ease has many more, such as the sine, cubic,
    /// expo and back families, and those names do not exist here.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        OutElastic,
        InBounce, OutBounce
    }

    internal static class EaseMath
    {
        /// <summary>Maps t in 0..1 to the eased progress (0 at 0, 1 at 1; Elastic overshoots).</summary>
        internal static float Evaluate(Ease ease, float t, float amplitude, float period)
        {
            double x = t;
            double a = float.IsNaN(amplitude) || amplitude < 1f ? 1.0 : amplitude;
            double p = period > 0f ? period : 0.3;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.Unset:
                case Ease.OutQuad: return (float)(1 - (1 - x) * (1 - x));
                case Ease.OutElastic:
                    {
                        if (x == 0 || x == 1) return t;
                        double shift = p / (2 * Math.PI) * Math.Asin(1 / a);
                        return (float)(a * Math.Pow(2, -10 * x) * Math.Sin((x - shift) * (2 * Math.PI) / p) + 1);
                    }
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.OutBounce: return Bounce(t);
            }
            return t;
        }

        private static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
