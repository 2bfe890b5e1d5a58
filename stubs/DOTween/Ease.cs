// Stand-in for DOTween (DG.Tweening): the ease kinds and their curves (the standard easing equations).
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    internal static class EaseMath
    {
        /// <summary>Maps t in 0..1 to the eased progress (0 at 0, 1 at 1; Back and Elastic overshoot).</summary>
        internal static float Evaluate(Ease ease, float t, float amplitude, float period)
        {
            double x = t;
            double s = float.IsNaN(amplitude) ? 1.70158 : amplitude;
            double a = float.IsNaN(amplitude) || amplitude < 1f ? 1.0 : amplitude;
            double p = period > 0f ? period : 0.3;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
                case Ease.InQuad: return (float)(x * x);
                case Ease.Unset:
                case Ease.OutQuad: return (float)(1 - (1 - x) * (1 - x));
                case Ease.InOutQuad: return (float)(x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2);
                case Ease.InCubic: return (float)(x * x * x);
                case Ease.OutCubic: return (float)(1 - Math.Pow(1 - x, 3));
                case Ease.InOutCubic: return (float)(x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2);
                case Ease.InQuart: return (float)Math.Pow(x, 4);
                case Ease.OutQuart: return (float)(1 - Math.Pow(1 - x, 4));
                case Ease.InOutQuart: return (float)(x < 0.5 ? 8 * Math.Pow(x, 4) : 1 - Math.Pow(-2 * x + 2, 4) / 2);
                case Ease.InQuint: return (float)Math.Pow(x, 5);
                case Ease.OutQuint: return (float)(1 - Math.Pow(1 - x, 5));
                case Ease.InOutQuint: return (float)(x < 0.5 ? 16 * Math.Pow(x, 5) : 1 - Math.Pow(-2 * x + 2, 5) / 2);
                case Ease.InExpo: return (float)(x == 0 ? 0 : Math.Pow(2, 10 * x - 10));
                case Ease.OutExpo: return (float)(x == 1 ? 1 : 1 - Math.Pow(2, -10 * x));
                case Ease.InOutExpo:
                    if (x == 0 || x == 1) return t;
                    return (float)(x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2);
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - x * x));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
                case Ease.InOutCirc:
                    return (float)(x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2);
                case Ease.InElastic: return 1f - Evaluate(Ease.OutElastic, 1f - t, amplitude, period);
                case Ease.OutElastic:
                    {
                        if (x == 0 || x == 1) return t;
                        double shift = p / (2 * Math.PI) * Math.Asin(1 / a);
                        return (float)(a * Math.Pow(2, -10 * x) * Math.Sin((x - shift) * (2 * Math.PI) / p) + 1);
                    }
                case Ease.InOutElastic:
                    return x < 0.5
                        ? Evaluate(Ease.InElastic, t * 2f, amplitude, period) / 2f
                        : 0.5f + Evaluate(Ease.OutElastic, t * 2f - 1f, amplitude, period) / 2f;
                case Ease.InBack: return (float)(x * x * ((s + 1) * x - s));
                case Ease.OutBack: return (float)(1 + (x - 1) * (x - 1) * ((s + 1) * (x - 1) + s));
                case Ease.InOutBack:
                    return x < 0.5
                        ? Evaluate(Ease.InBack, t * 2f, amplitude, period) / 2f
                        : 0.5f + Evaluate(Ease.OutBack, t * 2f - 1f, amplitude, period) / 2f;
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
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
