// Stand-in for DOTween's Ease enum and its standard easing curves (Penner equations; the numbering
// follows DOTween's, so serialized values keep their meaning). Unset means DOTween's default, OutQuad.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        /// <summary>
        /// DOTween's Flash, InFlash, OutFlash and InOutFlash, which follow InOutBounce there, are
        /// absent in this stub.
        /// </summary>
        InBounce, OutBounce, InOutBounce
    }

    public static class EaseCurves
    {
        // Maps linear progress t in [0,1] to eased progress (may overshoot for Back/Elastic).
        public static float Evaluate(Ease ease, float t)
        {
            double x = t;
            // Back's overshoot is fixed at 1.70158 here, DOTween's default, whereas DOTween also
            // accepts another value through SetEase's overshoot argument.
            const double c1 = 1.70158, c2 = c1 * 1.525, c3 = c1 + 1;
            const double c4 = 2 * Math.PI / 3, c5 = 2 * Math.PI / 4.5;
            double r = ease switch
            {
                Ease.Linear => x,
                Ease.InSine => 1 - Math.Cos(x * Math.PI / 2),
                Ease.OutSine => Math.Sin(x * Math.PI / 2),
                Ease.InOutSine => -(Math.Cos(Math.PI * x) - 1) / 2,
                Ease.InQuad => In(x, 2), Ease.InOutQuad => InOut(x, 2),
                Ease.InCubic => In(x, 3), Ease.OutCubic => Out(x, 3), Ease.InOutCubic => InOut(x, 3),
                Ease.InQuart => In(x, 4), Ease.OutQuart => Out(x, 4), Ease.InOutQuart => InOut(x, 4),
                Ease.InQuint => In(x, 5), Ease.OutQuint => Out(x, 5), Ease.InOutQuint => InOut(x, 5),
                Ease.InExpo => x == 0 ? 0 : Math.Pow(2, 10 * x - 10),
                Ease.OutExpo => x == 1 ? 1 : 1 - Math.Pow(2, -10 * x),
                Ease.InOutExpo => x == 0 ? 0 : x == 1 ? 1 : x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2,
                Ease.InCirc => 1 - Math.Sqrt(1 - x * x),
                Ease.OutCirc => Math.Sqrt(1 - (x - 1) * (x - 1)),
                Ease.InOutCirc => x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2,
                Ease.InElastic => x == 0 ? 0 : x == 1 ? 1 : -Math.Pow(2, 10 * x - 10) * Math.Sin((10 * x - 10.75) * c4),
                Ease.OutElastic => x == 0 ? 0 : x == 1 ? 1 : Math.Pow(2, -10 * x) * Math.Sin((10 * x - 0.75) * c4) + 1,
                Ease.InOutElastic => x == 0 ? 0 : x == 1 ? 1 : x < 0.5
                    ? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * c5)) / 2
                    : Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * c5) / 2 + 1,
                Ease.InBack => c3 * x * x * x - c1 * x * x,
                Ease.OutBack => 1 + c3 * Math.Pow(x - 1, 3) + c1 * Math.Pow(x - 1, 2),
                Ease.InOutBack => x < 0.5
                    ? Math.Pow(2 * x, 2) * ((c2 + 1) * 2 * x - c2) / 2
                    : (Math.Pow(2 * x - 2, 2) * ((c2 + 1) * (x * 2 - 2) + c2) + 2) / 2,
                Ease.InBounce => 1 - Bounce(1 - x),
                Ease.OutBounce => Bounce(x),
                Ease.InOutBounce => x < 0.5 ? (1 - Bounce(1 - 2 * x)) / 2 : (1 + Bounce(2 * x - 1)) / 2,
                _ => Out(x, 2), // OutQuad and Unset
            };
            return (float)r;
        }

        static double In(double x, int p) => Math.Pow(x, p);
        static double Out(double x, int p) => 1 - Math.Pow(1 - x, p);
        static double InOut(double x, int p) => x < 0.5 ? Math.Pow(2, p - 1) * Math.Pow(x, p) : 1 - Math.Pow(-2 * x + 2, p) / 2;

        static double Bounce(double x)
        {
            const double n = 7.5625, d = 2.75;
            if (x < 1 / d) return n * x * x;
            if (x < 2 / d) { x -= 1.5 / d; return n * x * x + 0.75; }
            if (x < 2.5 / d) { x -= 2.25 / d; return n * x * x + 0.9375; }
            x -= 2.625 / d; return n * x * x + 0.984375;
        }
    }
}
