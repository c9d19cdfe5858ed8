// Stand-in for UnityEngine.Coroutine: runs a MonoBehaviour's IEnumerator a step at a time on UnityHost frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static int lastYield;

        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private object waitingFor;
        private int waitFrame;
        private double waitStart;
        private int yieldNumber;
        private Coroutine nested;
        private bool done;

        private Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            running.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        // Runs the routine to its next yield; goes on at once if it yields something already finished.
        private void Advance()
        {
            while (!done)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (done)
                    return;
                if (!more)
                {
                    Finish();
                    return;
                }
                waitingFor = routine.Current;
                waitFrame = Time.frameCount;
                waitStart = Time.current;
                yieldNumber = ++lastYield;
                if (waitingFor is IEnumerator inner)
                    waitingFor = nested = Start(owner, inner);
                if (!(waitingFor is Coroutine other && other.done))
                    return;
            }
        }

        private void Finish()
        {
            done = true;
            running.Remove(this);
            foreach (Coroutine waiter in running.ToArray())
                if (waiter.waitingFor == this && !waiter.done)
                    waiter.Advance();
        }

        internal void Stop()
        {
            done = true;
            running.Remove(this);
            if (nested != null && waitingFor == nested)
                nested.Stop();
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine found = running.Find(c => ReferenceEquals(c.owner, owner) && c.routine == routine);
            if (found != null)
                found.Stop();
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
                if (ReferenceEquals(c.owner, owner))
                    c.Stop();
        }

        internal static void Clear()
        {
            foreach (Coroutine c in running)
                c.done = true;
            running.Clear();
        }

        // Resumes what waits for a later frame, for its time, or for a coroutine that was stopped.
        internal static void ResumeFrame()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.waitFrame < Time.frameCount && c.ReadyInFrame())
                    c.Advance();
        }

        private bool ReadyInFrame()
        {
            switch (waitingFor)
            {
                case WaitForEndOfFrame _:
                    return false;
                case WaitForSeconds wait:
                    return Time.current - waitStart >= wait.seconds - 1e-6;
                case Coroutine other:
                    return other.done;
                // Any other yielded value, null included, resumes on the next frame with no check
                // of its own; Unity keeps an AsyncOperation waiting until it is done and a
                // WaitForFixedUpdate until after the physics step.
                default:
                    return true;
            }
        }

        internal static void ResumeEndOfFrame()
        {
            int last = lastYield;
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.yieldNumber <= last && c.waitingFor is WaitForEndOfFrame)
                    c.Advance();
        }
    }
}
