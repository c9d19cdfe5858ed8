// Stand-in for UnityEngine.MonoBehaviour: calls the script's Awake/OnEnable/Start/Update/... and runs its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        private bool awoken;
        private bool running;
        private bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(this, routine);

        public void StopAllCoroutines() => Coroutine.StopAll(this);

        internal override void Refresh()
        {
            if (destroyed)
                return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Call("Awake");
                active = gameObject.activeInHierarchy;
            }
            bool run = active && enabled && !destroyed;
            if (run && !running)
            {
                running = true;
                Call("OnEnable");
            }
            else if (!run && running)
            {
                running = false;
                Call("OnDisable");
            }
            if (!active)
                Coroutine.StopAll(this);
        }

        internal override void Shutdown()
        {
            if (running)
            {
                running = false;
                Call("OnDisable");
            }
            Coroutine.StopAll(this);
            if (awoken)
                Call("OnDestroy");
        }

        // One frame's call of Start (once), FixedUpdate or Update, if the script is running.
        internal void Tick(string message)
        {
            if (!running || destroyed)
                return;
            if (message == "Start")
            {
                if (!started)
                {
                    started = true;
                    Call("Start");
                }
            }
            else if (started)
            {
                Call(message);
            }
        }

        private void Call(string message)
        {
            MethodInfo method = FindMessage(GetType(), message);
            if (method == null)
                return;
            try
            {
                // The returned value is dropped, so a Start declared as IEnumerator never runs its
                // body; Unity runs such a Start as a coroutine.
                method.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // The most derived declaration of a parameterless instance method with that name.
        private static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo method))
                return method;
            for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            messages[(type, message)] = method;
            return method;
        }
    }
}
