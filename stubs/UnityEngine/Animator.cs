// Stand-in for the Unity engine (UnityEngine): Animator and AnimatorStateInfo (parameters and the last played state as plain state; triggers send the view's animation events).
using System.Collections;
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

        public void Play(string stateName)
        {
            currentState = stateName;
            SendEvents(stateName);
        }
        public void Play(string stateName, int layer) => Play(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(currentState);

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        // The controller's animation events, which a view gives as "Trigger>Message" (or "State>Message"): setting the trigger
        // (or playing the state) plays its clip, and clipLength seconds later the Message is sent to this GameObject, as the
        // clip's event would be.
        public string[] animationEvents = new string[0];
        public float clipLength = 0.5f;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            SendEvents(name);
        }

        void SendEvents(string name)
        {
            MonoBehaviour host = gameObject.GetComponent<MonoBehaviour>();
            foreach (string entry in animationEvents)
                if (host != null && entry.StartsWith(name + ">")) host.StartCoroutine(SendAfterClip(entry.Substring(name.Length + 1)));
        }

        IEnumerator SendAfterClip(string message)
        {
            yield return new WaitForSeconds(clipLength);
            if (this != null) gameObject.SendMessage(message);
        }
    }
}
