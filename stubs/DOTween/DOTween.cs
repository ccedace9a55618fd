// Stand-in for DOTween: tweens and sequences that move, scale and rotate transforms over time,
// updated once a frame by the engine stand-in, with onComplete.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, elapsed;
        internal System.Action<float> apply;
        internal System.Action begin;
        internal Object target;
        bool begun;
        public TweenCallback onComplete;
        public bool IsComplete { get; internal set; }

        /// <summary>Advances by dt; returns the time left over once complete.</summary>
        internal virtual float Advance(float dt)
        {
            if (target == null && !ReferenceEquals(target, null)) { IsComplete = true; return 0; }
            if (!begun) { begun = true; begin?.Invoke(); }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            // Every tween in this stub eases with the out-quadratic curve 1-(1-t)², which is
            // DOTween's default ease, and there is no SetEase to change it. At half the duration,
            // t = 0.5 gives k = 0.75, so three quarters of the change is already done.
            apply?.Invoke(1 - (1 - t) * (1 - t));
            if (elapsed < duration) return -1;
            IsComplete = true;
            onComplete?.Invoke();
            return elapsed - duration;
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> steps = new List<Tween>();
        int current;

        public Sequence Append(Tween t) { DOTween.tweens.Remove(t); steps.Add(t); return this; }
        public Sequence AppendInterval(float interval) => Append(new Tween { duration = interval });

        internal override float Advance(float dt)
        {
            while (current < steps.Count)
            {
                dt = steps[current].Advance(dt);
                if (dt < 0) return -1;
                current++;
            }
            IsComplete = true;
            onComplete?.Invoke();
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.IsComplete) continue;
                t.Advance(dt);
                if (t.IsComplete) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To(Transform tr, float duration, System.Func<Vector3> from, Vector3 to, System.Action<Vector3> set)
        {
            var start = Vector3.zero;
            return DOTween.Add(new Tween
            {
                duration = duration, target = tr,
                begin = () => start = from(),
                apply = k => set(Vector3.LerpUnclamped(start, to, k)),
            });
        }

        public static Tween DOMove(this Transform tr, Vector3 endValue, float duration)
            => To(tr, duration, () => tr.position, endValue, v => tr.position = v);

        public static Tween DOMoveY(this Transform tr, float endValue, float duration)
        {
            float start = 0;
            return DOTween.Add(new Tween
            {
                duration = duration, target = tr,
                begin = () => start = tr.position.y,
                apply = k => { var p = tr.position; p.y = start + (endValue - start) * k; tr.position = p; },
            });
        }

        public static Tween DOScale(this Transform tr, Vector3 endValue, float duration)
            => To(tr, duration, () => tr.localScale, endValue, v => tr.localScale = v);

        public static Tween DOLocalRotate(this Transform tr, Vector3 endValue, float duration)
        {
            Quaternion start = Quaternion.identity, end = Quaternion.Euler(endValue);
            return DOTween.Add(new Tween
            {
                duration = duration, target = tr,
                begin = () => start = tr.localRotation,
                apply = k => tr.localRotation = Quaternion.Lerp(start, end, k),
            });
        }
    }
}
