// Stand-in for DOTween's Tween base class: delay, loops, ease and callbacks, run on UnityHost frames.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool ignoreTimeScale;
        internal bool active = true;
        internal bool paused;
        internal bool nested;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        internal bool started;
        internal bool completed;
        private float delayPassed;
        private float elapsed;
        private int loop;

        protected Tween()
        {
            TweenRunner.Add(this);
        }

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        protected virtual void Startup()
        {
        }

        // Sets the tween at time t (0 to duration) of one loop.
        protected abstract void Apply(float t);

        protected virtual void Rewind()
        {
        }

        internal virtual bool TargetDestroyed() => target is UnityEngine.Object o && o == null;

        // One frame of a tween that is not nested in a sequence.
        internal void Tick(float deltaTime)
        {
            if (paused)
                return;
            if (TargetDestroyed())
            {
                active = false;
                return;
            }
            if (delayPassed < delay)
            {
                delayPassed += deltaTime;
                if (delayPassed < delay)
                    return;
                deltaTime = delayPassed - delay;
            }
            Goto(elapsed + deltaTime);
            if (completed)
                active = false;
        }

        // Moves the tween to the given time past its delay, loops included.
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            float full = FullDuration;
            elapsed = Math.Clamp(time, 0f, full);
            bool end = elapsed >= full;
            int newLoop = end ? Math.Max(loops - 1, 0) : duration > 0f ? (int)(elapsed / duration) : 0;
            if (newLoop != loop)
            {
                if (newLoop > loop)
                    Apply(duration);
                Rewind();
                loop = newLoop;
            }
            Apply(end ? duration : elapsed - loop * duration);
            if (end && !completed)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        // Back to the start, so a sequence can play it again.
        internal void Reset()
        {
            if (started)
                Goto(0f);
            completed = false;
        }

        public void Complete()
        {
            if (!active || loops < 0)
                return;
            delayPassed = delay;
            Goto(FullDuration);
            active = false;
        }
    }
}
