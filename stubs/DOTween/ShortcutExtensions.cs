// Stand-in for DOTween's shortcut extension methods (ShortcutExtensions and DOTweenModuleUI) the scripts call.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, LerpVector);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                (a, b, t) => a + new Vector3(Shortest(b.x - a.x), Shortest(b.y - a.y), Shortest(b.z - a.z)) * t);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, LerpVector);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration) =>
            Make(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, (a, b, t) => a + (b - a) * t);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            Make(target, () => target.color, v => target.color = v, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));

        // Jumps numJumps times, jumpPower high, while moving to endValue.
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(numJumps, 1);
            Tweener move = Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration,
                (a, b, t) =>
                {
                    float f = t * jumps % 1f;
                    return LerpVector(a, b, t) + Vector3.up * (jumpPower * 4f * f * (1f - f));
                });
            move.ease = Ease.Linear;
            Sequence jump = DOTween.Sequence().Append(move);
            jump.target = target;
            return jump;
        }

        // Shakes the local position around where it was, then puts it back.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // The snapping argument is never read in this stub, so positions are not rounded to
            // whole numbers as DOTween does when snapping is true.
            int shakes = Math.Max(2, (int)MathF.Round(vibrato * duration));
            Vector3[] offsets = new Vector3[shakes + 1];
            Vector3 dir = RandomDirection();
            for (int i = 1; i < shakes; i++)
            {
                dir = -dir;
                if (randomness > 0f)
                    dir = Quaternion.AngleAxis((float)(random.NextDouble() * 2.0 - 1.0) * randomness, RandomDirection()) * dir;
                offsets[i] = dir * (strength * (fadeOut ? 1f - (float)i / shakes : 1f));
            }
            Tweener shake = Make(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration,
                (a, b, t) =>
                {
                    if (t >= 1f)
                        return a;
                    float s = t * shakes;
                    int i = (int)s;
                    return a + LerpVector(offsets[i], offsets[i + 1], s - i);
                });
            shake.ease = Ease.Linear;
            return shake;
        }

        // Swings the anchored position towards punch and back, fading out.
        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10,
            float elasticity = 1f, bool snapping = false)
        {
            // Snapping is ignored here as well, unlike DOTween, which rounds the anchored position
            // to whole numbers when it is true.
            float swings = Math.Max(1f, vibrato * duration);
            Tweener tween = Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v, punch, duration,
                (a, b, t) =>
                {
                    float wave = MathF.Sin(t * swings * MathF.PI) * (1f - t);
                    return a + b * (wave < 0f ? wave * elasticity : wave);
                });
            tween.ease = Ease.Linear;
            return tween;
        }

        public static int DOPause(this Component target)
        {
            var tweens = TweenRunner.WithTarget(target);
            tweens.ForEach(t => t.paused = true);
            return tweens.Count;
        }

        public static int DOComplete(this Component target)
        {
            var tweens = TweenRunner.WithTarget(target);
            tweens.ForEach(t => t.Complete());
            return tweens.Count;
        }

        private static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp)
        {
            var tween = new ValueTweener<T>(getter, setter, endValue, duration, lerp);
            tween.target = target;
            return tween;
        }

        private static Vector3 LerpVector(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        private static float Shortest(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f) return degrees - 360f;
            if (degrees < -180f) return degrees + 360f;
            return degrees;
        }

        private static Vector3 RandomDirection()
        {
            double angle = random.NextDouble() * Math.PI * 2.0;
            return new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0f);
        }
    }
}
