// Stand-in for DOTween's Sequence: plays appended and joined tweens on one timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> items = new List<(float, Tween)>();
        private float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            return Insert(lastStart, t);
        }

        public Sequence Join(Tween t) => Insert(lastStart, t);

        private Sequence Insert(float start, Tween t)
        {
            t.nested = true;
            items.Add((start, t));
            duration = Math.Max(duration, start + t.FullDuration);
            return this;
        }

        internal override bool TargetDestroyed() => base.TargetDestroyed() || items.Exists(i => i.tween.TargetDestroyed());

        protected override void Apply(float t)
        {
            float time = duration > 0f ? duration * EaseCurves.Evaluate(ease, t / duration) : 0f;
            foreach (var (start, tween) in items)
            {
                if (!tween.completed && time >= start)
                    tween.Goto(time - start);
            }
        }

        protected override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
                items[i].tween.Reset();
        }
    }
}
