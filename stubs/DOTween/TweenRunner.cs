// Runs the DOTween stand-in's tweens once a frame on UnityHost.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenRunner
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static TweenRunner()
        {
            UnityHost.Ticked += Tick;
            UnityHost.Resetting += tweens.Clear;
        }

        public static void Add(Tween tween) => tweens.Add(tween);

        public static List<Tween> WithTarget(object target) =>
            tweens.FindAll(t => t.active && !t.nested && t.target == target);

        private static void Tick()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && !t.nested)
                    t.Tick(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.active || t.nested);
        }
    }
}
