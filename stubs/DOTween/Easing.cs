// Stand-in for DOTween (DG.Tweening), written from this game's calls: the ease curves, from their plain definitions.
using System;

namespace DG.Tweening
{
    internal static class Easing
    {
        const float HalfPi = (float)(Math.PI / 2), Pi = (float)Math.PI, TwoPi = (float)(Math.PI * 2);

        // t in [0, 1] -> eased progress (0 at 0, 1 at 1; Back and Elastic go past the ends).
        // overshootOrAmplitude: the Back overshoot or the Elastic amplitude; period: the Elastic period (0 = default).
        public static float Evaluate(Ease ease, float t, float overshootOrAmplitude, float period)
        {
            if (ease == Ease.Unset) ease = DOTween.defaultEaseType;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * HalfPi);
                case Ease.OutSine: return MathF.Sin(t * HalfPi);
                case Ease.InOutSine: return -(MathF.Cos(Pi * t) - 1f) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return t < 0.5f ? MathF.Pow(2f, 20f * t - 10f) / 2f : (2f - MathF.Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - MathF.Sqrt(MathF.Max(0f, 1f - t * t));
                case Ease.OutCirc: return MathF.Sqrt(MathF.Max(0f, 1f - (t - 1f) * (t - 1f)));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - MathF.Sqrt(MathF.Max(0f, 1f - 4f * t * t))) / 2f
                        : (MathF.Sqrt(MathF.Max(0f, 1f - (2f * t - 2f) * (2f * t - 2f))) + 1f) / 2f;
                case Ease.InBack: { float s = overshootOrAmplitude; return t * t * ((s + 1f) * t - s); }
                case Ease.OutBack: { float s = overshootOrAmplitude, u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
                case Ease.InOutBack:
                {
                    float s = overshootOrAmplitude * 1.525f;
                    if (t < 0.5f) { float u = 2f * t; return u * u * ((s + 1f) * u - s) / 2f; }
                    float v = 2f * t - 2f; return (v * v * ((s + 1f) * v + s) + 2f) / 2f;
                }
                case Ease.InElastic: return InElastic(t, overshootOrAmplitude, period > 0f ? period : 0.3f);
                case Ease.OutElastic: return 1f - InElastic(1f - t, overshootOrAmplitude, period > 0f ? period : 0.3f);
                case Ease.InOutElastic:
                {
                    float p = period > 0f ? period : 0.45f;
                    return t < 0.5f ? InElastic(2f * t, overshootOrAmplitude, p) / 2f
                                    : 1f - InElastic(2f - 2f * t, overshootOrAmplitude, p) / 2f;
                }
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
                case Ease.INTERNAL_Zero: return 1f;
                default: return t; // Flash kinds and custom curves are not used by the game: linear.
            }
        }

        static float In(float t, int n) => MathF.Pow(t, n);
        static float Out(float t, int n) => 1f - MathF.Pow(1f - t, n);
        static float InOut(float t, int n) =>
            t < 0.5f ? MathF.Pow(2f, n - 1) * MathF.Pow(t, n) : 1f - MathF.Pow(-2f * t + 2f, n) / 2f;

        // A sine wave of the given period whose envelope grows as 2^(10(t-1)), reaching 1 at t = 1.
        // An amplitude below 1 is raised to 1 (the wave must still end at 1); above 1, the phase shifts
        // so the curve still passes through 0 and 1.
        static float InElastic(float t, float amplitude, float period)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            float a = amplitude, s;
            if (a < 1f) { a = 1f; s = period / 4f; }
            else s = period / TwoPi * MathF.Asin(1f / a);
            float u = t - 1f;
            return -(a * MathF.Pow(2f, 10f * u) * MathF.Sin((u - s) * TwoPi / period));
        }

        // Four parabolic arcs of decreasing height, the first reaching 1 at t = 1/2.75.
        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }
    }
}
