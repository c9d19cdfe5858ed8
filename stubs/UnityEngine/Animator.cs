// Stand-in for UnityEngine.Animator: keeps its parameters and the last state it was told to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        // Not Unity API: the state name last passed to Play.
        public string playedState { get; private set; }

        public void SetTrigger(string name) => _bools[name] = true;

        // Reads a bool or trigger parameter.
        public bool GetBool(string name) => _bools.TryGetValue(name, out bool value) && value;

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0f;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => playedState = stateName;
    }
}
