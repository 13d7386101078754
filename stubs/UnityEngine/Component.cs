// Stands in for Unity's Component, Behaviour and MonoBehaviour: messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        internal bool awakened;
        internal bool started;
        internal bool filled;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public override string name
        {
            get { return owner == null ? null : owner.name; }
            set { owner.name = value; }
        }

        public Transform transform => owner.transform;

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            owner.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;

        /// <summary>Sets the flag without the messages (used when copying).</summary>
        internal bool enabledRaw
        {
            set { enabledSelf = value; }
        }

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value)
                    return;
                enabledSelf = value;
                if (destroyed || gameObject == null || !gameObject.activeInHierarchy || !awakened)
                    return;
                Messages.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Engine.Timer> invokes = new List<Engine.Timer>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var routine = (IEnumerator)Messages.Call(this, methodName, value);
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        /// <summary>Stops only the coroutine running this very enumerator, as Unity does.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.root == routine)
                    co.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.methodName == methodName)
                    co.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                co.Stop();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(Engine.After(time, () => Messages.Call(this, methodName, null), this));
        }

        /// <summary>
        /// Only the parameterless form exists here, while Unity also has CancelInvoke(string),
        /// which cancels just the pending calls to one method.
        /// </summary>
        public void CancelInvoke()
        {
            foreach (Engine.Timer t in invokes)
                t.cancelled = true;
            invokes.Clear();
        }
    }

    /// <summary>
    /// Only the enter and exit callbacks exist here, while Unity's StateMachineBehaviour also
    /// offers OnStateUpdate, OnStateMove and OnStateIK.
    /// </summary>
    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// This class is empty, so making one sends no Awake or OnEnable and there is no
    /// CreateInstance; Unity's ScriptableObject is made through CreateInstance and receives both
    /// messages.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>Finds a message (public or private, in the type or its bases) by name and calls it.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), System.Reflection.MethodInfo> cache = new Dictionary<(Type, string), System.Reflection.MethodInfo>();

        internal static System.Reflection.MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m))
                return m;
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(flags).Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            cache[(type, name)] = m;
            return m;
        }

        internal static object Call(object target, string name, object value)
        {
            var m = Find(target.GetType(), name);
            if (m == null)
                return null;
            var ps = m.GetParameters();
            try
            {
                return m.Invoke(target, ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool Send(object target, string name, object value)
        {
            if (Find(target.GetType(), name) == null)
                return false;
            Call(target, name, value);
            return true;
        }
    }
}
