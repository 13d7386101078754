// Stands in for Unity's player loop: runs the frames, the lifecycle messages, coroutines, Invoke and
// Destroy, and gives a scene's unassigned serialized references blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();

        /// <summary>Runs each frame after the input is read, before Update (touch gestures).</summary>
        public static event Action EarlyStep;
        /// <summary>Runs each frame before Update (physics).</summary>
        public static event Action FixedStep;
        /// <summary>Runs each frame after LateUpdate (tweens).</summary>
        public static event Action LateStep;

        internal sealed class Timer
        {
            public float due;
            public Action action;
            public MonoBehaviour owner;
            public bool cancelled;
        }

        internal static Timer After(float delay, Action action, MonoBehaviour owner = null)
        {
            var t = new Timer { due = Time.time + delay, action = action, owner = owner };
            timers.Add(t);
            return t;
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance();
            EarlyStep?.Invoke();
            // Physics gets exactly one step per frame here, while Unity's fixed update can run
            // zero, one or several times a frame, depending on its fixed timestep.
            FixedStep?.Invoke();
            foreach (MonoBehaviour m in Behaviours())
            {
                if (!m.started && Live(m))
                {
                    m.started = true;
                    // Start is called like any other message, so an IEnumerator Start only returns
                    // an iterator that nothing runs, whereas Unity runs such a Start as a
                    // coroutine.
                    Messages.Send(m, "Start", null);
                }
            }
            foreach (MonoBehaviour m in Behaviours())
            {
                // This loop itself sends only Start, Update and LateUpdate to behaviours, while
                // Unity also sends FixedUpdate.
                if (m.started && Live(m))
                    Messages.Send(m, "Update", null);
            }
            foreach (Timer t in timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).ToArray())
            {
                timers.Remove(t);
                if (t.owner != null)
                    t.owner.invokes.Remove(t);
                if (!t.cancelled && (t.owner == null || !t.owner.destroyed))
                    t.action();
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.Ready)
                    co.Advance();
            }
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.started && Live(m))
                    Messages.Send(m, "LateUpdate", null);
            }
            LateStep?.Invoke();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.atEndOfFrame && !co.done)
                    co.Advance();
            }
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            SceneManager.EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>Runs the frames of the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Step();
        }

        /// <summary>Destroys every object and clears the loop, the clock and the input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                    DestroyNow(go);
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            timers.Clear();
            Time.Reset();
            Input.EndFrame();
            SceneManager.Reset();
        }

        static bool Live(MonoBehaviour m)
        {
            return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour m)
                        list.Add(m);
                }
            }
            return list;
        }

        static IEnumerable<GameObject> ActiveTree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    foreach (GameObject g in ActiveTree(child.gameObject))
                        yield return g;
                }
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in ActiveTree(go).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!c.destroyed && g.activeInHierarchy)
                        Wake(c);
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.filled)
            {
                c.filled = true;
                // Unity leaves an unassigned object reference null, but here the first activation
                // fills a game behaviour's empty serialized fields with made-up values.
                Placeholders.Fill(c);
            }
            if (!(c is MonoBehaviour b))
                return;
            if (!b.awakened)
            {
                b.awakened = true;
                Messages.Send(b, "Awake", null);
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                Messages.Send(b, "OnEnable", null);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in ActiveTree(go).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                    Sleep(c);
            }
        }

        static void Sleep(Component c)
        {
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                if (b.awakened && b.enabled && !b.destroyed)
                    Messages.Send(b, "OnDisable", null);
            }
            else if (c is Collider col)
                PhysicsWorld.Drop(col);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                DestroyTree(go);
                go.transform.SetParent(null, false);
            }
            else if (o is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (o is Component c)
            {
                if (c.gameObject.activeInHierarchy)
                    Sleep(c);
                if (c is MonoBehaviour m)
                {
                    m.CancelInvoke();
                    if (m.awakened)
                        Messages.Send(m, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour m)
                {
                    m.StopAllCoroutines();
                    m.CancelInvoke();
                    if (m.awakened)
                        Messages.Send(m, "OnDestroy", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.components)
                c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
            // The placeholder objects made for this object's fields are destroyed along with it;
            // Unity has no such objects to remove.
            foreach (GameObject p in objects.Where(p => ReferenceEquals(p.placeholderOwner, go)).ToArray())
                DestroyNow(p);
        }
    }

    /// <summary>What a scene would give a component's unassigned serialized fields.</summary>
    static class Placeholders
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Fill(Component c)
        {
            if (!(c is MonoBehaviour) || !IsGameType(c.GetType()))
                return;
            FillFields(c, c.GetType(), c.gameObject, 0);
        }

        static void FillFields(object target, Type type, GameObject owner, int depth)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.GetValue(target) != null)
                        continue;
                    object v = Make(f.FieldType, f.Name, owner, depth);
                    if (v != null)
                        f.SetValue(target, v);
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        internal static bool IsGameType(Type t)
        {
            return t.Assembly != typeof(Engine).Assembly && !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly;
        }

        static object Make(Type t, string name, GameObject owner, int depth)
        {
            if (t == typeof(GameObject))
                return New(name, owner);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract)
                    return null;
                if (IsGameType(t))
                {
                    // For a component of a game type, the first live object in the scene that has
                    // one supplies it; otherwise a new placeholder object carrying the component
                    // is made. Nothing like this happens in Unity.
                    foreach (GameObject go in Engine.objects.ToArray())
                    {
                        Component found = go.destroyed ? null : go.GetComponent(t);
                        if (found != null)
                            return found;
                    }
                }
                GameObject holder = New(name, owner);
                if (t == typeof(Transform))
                    return holder.transform;
                return holder.AddComponent(t);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null)
                    return null;
                var asset = (Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), new int[t.GetArrayRank()]);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(t);
            if (t.IsClass && t != typeof(string) && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null && depth < 4)
            {
                object plain = Activator.CreateInstance(t);
                FillFields(plain, t, owner, depth + 1);
                return plain;
            }
            return null;
        }

        static GameObject New(string name, GameObject owner)
        {
            var go = new GameObject(name);
            go.placeholderOwner = owner;
            return go;
        }
    }
}
