// Stands in for Unity's Physics and RaycastHit: rays against the colliders' world-space boxes, and once a
// frame the trigger pass that raises OnTriggerEnter / OnTriggerExit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        /// <summary>The nearest collider box the ray enters within maxDistance (triggers too). As in Unity,
        /// a box the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            float length = direction.magnitude;
            if (length == 0f)
                return false;
            Vector3 d = direction / length;
            float best = float.PositiveInfinity;
            foreach (Collider c in PhysicsWorld.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                c.WorldBox(out Vector3 min, out Vector3 max);
                if (!PhysicsBox.Ray(origin, d, min, max, false, out float t) || t > maxDistance || t >= best)
                    continue;
                best = t;
                hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
            }
            return hitInfo.collider != null;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    /// <summary>The colliders, and the trigger pass run each frame on Engine.FixedStep.</summary>
    static class PhysicsWorld
    {
        static readonly List<Collider> colliders = new List<Collider>();
        static List<ColliderPair<Collider>> touching = new List<ColliderPair<Collider>>();
        static bool hooked;
        static readonly HashSet<Collider> dropped = new HashSet<Collider>();

        internal static void Register(Collider c)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.FixedStep += Step;
            }
            colliders.Add(c);
        }

        internal static void Drop(Collider c)
        {
            dropped.Add(c);
        }

        internal static List<Collider> LiveColliders()
        {
            colliders.RemoveAll(c => c.destroyed);
            return colliders.Where(c => c.Live).ToList();
        }

        struct Entry
        {
            public Collider collider;
            public Rigidbody body;
            public bool moves;
            public Vector3 min, max;
        }

        /// <summary>Finds the overlapping pairs of a trigger and a controller or Rigidbody (sort and sweep
        /// on x), then reports the pairs that ended and the pairs that began.</summary>
        static void Step()
        {
            List<Collider> live = LiveColliders();
            var boxes = new Entry[live.Count];
            for (int i = 0; i < boxes.Length; i++)
            {
                Collider c = live[i];
                Rigidbody rb = c.attachedRigidbody;
                boxes[i] = new Entry { collider = c, body = rb, moves = rb != null || c is CharacterController };
                c.WorldBox(out boxes[i].min, out boxes[i].max);
            }
            Array.Sort(boxes, (x, y) =>
            {
                int byX = x.min.x.CompareTo(y.min.x);
                return byX != 0 ? byX : x.collider.GetInstanceID().CompareTo(y.collider.GetInstanceID());
            });
            var now = new List<ColliderPair<Collider>>();
            var nowSet = new HashSet<ColliderPair<Collider>>();
            for (int i = 0; i < boxes.Length; i++)
            {
                Entry a = boxes[i];
                for (int j = i + 1; j < boxes.Length && boxes[j].min.x <= a.max.x; j++)
                {
                    Entry b = boxes[j];
                    if (!a.collider.isTrigger && !b.collider.isTrigger)
                        continue;
                    if (!a.moves && !b.moves)
                        continue;
                    if (ReferenceEquals(a.collider.gameObject, b.collider.gameObject) || (a.body != null && ReferenceEquals(a.body, b.body)))
                        continue;
                    if (a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z)
                        continue;
                    var p = new ColliderPair<Collider>(a.collider, b.collider);
                    if (nowSet.Add(p))
                        now.Add(p);
                }
            }
            List<ColliderPair<Collider>> was = touching;
            // A deactivated collider leaves the physics scene, so its pairs end even if it is back now.
            was.RemoveAll(p => dropped.Contains(p.a) || dropped.Contains(p.b));
            dropped.Clear();
            var wasSet = new HashSet<ColliderPair<Collider>>(was);
            touching = now;
            // A pair whose side was destroyed, deactivated or disabled ends without a message, as in Unity.
            foreach (ColliderPair<Collider> p in was)
            {
                if (!nowSet.Contains(p) && p.a.Live && p.b.Live)
                    Tell(p, "OnTriggerExit");
            }
            foreach (ColliderPair<Collider> p in now)
            {
                if (!wasSet.Contains(p))
                    Tell(p, "OnTriggerEnter");
            }
        }

        static void Tell(ColliderPair<Collider> p, string message)
        {
            SendToObject(p.a.gameObject, message, p.b);
            SendToObject(p.b.gameObject, message, p.a);
        }

        /// <summary>Sends a message to every script on an active object (disabled scripts too, as Unity
        /// sends physics messages), none needing to receive it.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            if (go == null || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            {
                if (!m.destroyed)
                    Messages.Send(m, message, arg);
            }
        }
    }

    /// <summary>Two colliders in a fixed order, compared by reference.</summary>
    readonly struct ColliderPair<T> : IEquatable<ColliderPair<T>> where T : Component
    {
        public readonly T a;
        public readonly T b;

        public ColliderPair(T x, T y)
        {
            bool swap = x.GetInstanceID() > y.GetInstanceID();
            a = swap ? y : x;
            b = swap ? x : y;
        }

        public bool Equals(ColliderPair<T> other)
        {
            return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b);
        }

        public override bool Equals(object obj)
        {
            return obj is ColliderPair<T> p && Equals(p);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(a.GetInstanceID(), b.GetInstanceID());
        }
    }
}
