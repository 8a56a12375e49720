// Stand-in for the Unity engine (UnityEngine): Animator and AnimatorStateInfo (parameters and the last played state as plain state).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        // Matches "State" or "Layer.State".
        public bool IsName(string name) => state != null && (name == state || name.EndsWith("." + state));
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string currentState;

        public float speed { get; set; } = 1f;

        public void Play(string stateName) => currentState = stateName;
        public void Play(string stateName, int layer) => Play(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(currentState);

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetTrigger(string name) => parameters[name] = true;
    }
}
