// Stand-in for UnityEngine (Unity's engine API, animation module), written from this game's calls: Animator (its
// parameters, the state asked for, speed, updateMode), AnimatorUpdateMode and AnimatorStateInfo. There is no state
// machine: the animator keeps what it is told, so it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public struct AnimatorStateInfo
    {
        readonly string _name;

        internal AnimatorStateInfo(string name) { _name = name; }

        // The state's name, alone or with its layer ("Base Layer.Run").
        public bool IsName(string name) => _name != null && (_name == name || _name.EndsWith("." + name) || name.EndsWith("." + _name));
    }

    // A trigger stays set until ResetTrigger (nothing consumes it).
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;

        Dictionary<string, float> _floats = new Dictionary<string, float>();
        Dictionary<string, int> _ints = new Dictionary<string, int>();
        Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        HashSet<string> _triggers = new HashSet<string>();
        Dictionary<int, string> _states = new Dictionary<int, string>();

        public void SetFloat(string name, float value) => _floats[name] = value;
        public float GetFloat(string name) => _floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => _ints[name] = value;
        public int GetInteger(string name) => _ints.TryGetValue(name, out int v) ? v : 0;
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _triggers.Contains(name) || _bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => _triggers.Add(name);
        public void ResetTrigger(string name) => _triggers.Remove(name);

        // Keeps the state asked for, per layer (-1 is the base layer).
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            _states[layer < 0 ? 0 : layer] = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(_states.TryGetValue(layerIndex, out string s) ? s : null);
    }
}
