// Stand-in for DOTween's Tweener: moves one value from its start to its end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public abstract class Tweener : Tween
    {
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly T endValue;
        private T startValue;
        private bool hasStartValue;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        /// <summary>
        /// Only stores the value; DOTween also rewinds the tween and ignores nested tweens.
        /// </summary>
        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            startValue = Convert(newStartValue);
            hasStartValue = true;
            if (newDuration >= 0f)
                duration = newDuration;
            return this;
        }

        protected override void Startup()
        {
            if (!hasStartValue)
                startValue = getter();
        }

        protected override void Apply(float t)
        {
            float progress = duration > 0f ? EaseCurves.Evaluate(ease, t / duration) : 1f;
            setter(lerp(startValue, endValue, progress));
        }

        private static T Convert(object value)
        {
            if (value is T same)
                return same;
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }
}
