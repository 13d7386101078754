// Stands in for Unity's Animator: keeps its parameters and current state; Play tells the attached
// StateMachineBehaviours that a state was left and entered. There is no state machine asset.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        string state = "";

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>The scene's controller asset would carry these; a builder attaches them.</summary>
        public T AddBehaviour<T>() where T : StateMachineBehaviour, new()
        {
            var b = new T();
            behaviours.Add(b);
            return b;
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            return behaviours.OfType<T>().ToArray();
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            AnimatorStateInfo old = new AnimatorStateInfo(state);
            state = stateName.StartsWith("BaseLayer.") ? stateName.Substring(10) : stateName;
            AnimatorStateInfo now = new AnimatorStateInfo(state);
            foreach (StateMachineBehaviour b in behaviours.ToArray())
            {
                if (old.fullName != "BaseLayer.")
                    b.OnStateExit(this, old, 0);
                b.OnStateEnter(this, now, 0);
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
    }

    public struct AnimatorStateInfo
    {
        readonly string shortName;

        internal AnimatorStateInfo(string state)
        {
            shortName = state;
        }

        internal string fullName => "BaseLayer." + shortName;

        public float length => 1f;

        /// <summary>True for the state's short name or its full name from the layer.</summary>
        public bool IsName(string name)
        {
            return name == shortName || name == fullName;
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }
}
