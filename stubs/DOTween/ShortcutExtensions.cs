// Stand-in for DOTween's shortcut extensions (CanvasGroup.DOFade, Image.DOFillAmount, DOBlendableColor
// on Graphic (Image, TMP_Text), Transform.DOScale / DOLocalMoveX / DOLocalMoveY, Slider.DOValue,
// TMP_Text.DOCounter) and DOVirtual.Float. Each makes a Tweener writing the target's property.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // A float property tween from its value at start to end (start + end when relative).
        static Tweener FloatTo(object target, Func<float> get, Action<float> set, float end, float duration)
            => new Tweener(target, duration, tw =>
            {
                float s = get(), e = tw.IsRelative ? s + end : end;
                return p => set(s + (e - s) * p);
            });

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => FloatTo(target, () => target.alpha, v => target.alpha = v, endValue, duration);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
            => FloatTo(target, () => target.fillAmount, v => target.fillAmount = v, Math.Clamp(endValue, 0f, 1f), duration);

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
            => FloatTo(target, () => target.value, v => target.value = snapping ? (float)Math.Round(v) : v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => FloatTo(target, () => target.localPosition.x, v =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(snapping ? (float)Math.Round(v) : v, p.y, p.z);
            }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => FloatTo(target, () => target.localPosition.y, v =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, snapping ? (float)Math.Round(v) : v, p.z);
            }, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tweener(target, duration, tw =>
            {
                Vector3 s = target.localScale;
                Vector3 e = tw.IsRelative ? new Vector3(s.x + endValue.x, s.y + endValue.y, s.z + endValue.z) : endValue;
                return p => target.localScale = new Vector3(s.x + (e.x - s.x) * p, s.y + (e.y - s.y) * p, s.z + (e.z - s.z) * p);
            });

        // Blendable: adds its share of (end - colour at creation) to the current colour each frame, so
        // several colour tweens on one target add up.
        static Tweener BlendColor(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            Color c0 = get();
            Color diff = new Color(end.r - c0.r, end.g - c0.g, end.b - c0.b, end.a - c0.a);
            return new Tweener(target, duration, tw =>
            {
                Color d = tw.IsRelative ? end : diff;
                float done = 0f;
                return p =>
                {
                    float k = p - done;
                    done = p;
                    Color c = get();
                    set(new Color(c.r + d.r * k, c.g + d.g * k, c.b + d.b * k, c.a + d.a * k));
                };
            });
        }

        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
            => BlendColor(target, () => target.color, c => target.color = c, endValue, duration);

        // Writes the rounded value as text each frame ("N0" with invariant culture when separated: 12,345).
        public static Tweener DOCounter(this TMP_Text target, int fromValue, int endValue, float duration,
            bool addThousandsSeparator = true, CultureInfo culture = null)
            => new Tweener(target, duration, tw =>
            {
                int e = tw.IsRelative ? fromValue + endValue : endValue;
                var ci = culture ?? CultureInfo.InvariantCulture;
                return p =>
                {
                    int v = (int)Math.Round(fromValue + (e - fromValue) * (double)p);
                    target.text = addThousandsSeparator ? v.ToString("N0", ci) : v.ToString(ci);
                };
            });
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
            => new Tweener(null, duration, tw => p => onVirtualUpdate(from + (to - from) * p));
    }
}
