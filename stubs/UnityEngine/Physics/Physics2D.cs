// Stands in for Unity's 2D physics: Collider2D, BoxCollider2D, Rigidbody2D, Collision2D, RaycastHit2D and
// Physics2D. Rays test the colliders' world x-y boxes (a zero direction tests the point, as a tap does);
// once a frame the solid boxes that begin or stop touching raise OnCollisionEnter2D / OnCollisionExit2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        protected Collider2D()
        {
            Physics2DWorld.Register(this);
        }

        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody => gameObject == null ? null : gameObject.GetComponentInParent<Rigidbody2D>();

        internal abstract void WorldBox(out Vector3 min, out Vector3 max);

        /// <summary>Takes part in contacts and queries: enabled, on a live active object that is no
        /// placeholder, its body (if any) simulated.</summary>
        internal bool Live
        {
            get
            {
                GameObject go = gameObject;
                if (destroyed || !enabled || go == null || !go.activeInHierarchy || go.placeholderOwner != null)
                    return false;
                Rigidbody2D rb = attachedRigidbody;
                return rb == null || rb.simulated;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            var half = new Vector3(size.x * s.x * 0.5f, size.y * s.y * 0.5f, 0f);
            PhysicsBox.Oriented(transform, offset, half, out min, out max);
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1
    }

    /// <summary>Holds its motion; nothing integrates it (no solver). Its part is to make contacts report.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }
    }

    /// <summary>What a script's OnCollisionEnter2D/Exit2D is told: collider is the other one.</summary>
    public class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; set; }
        public Transform transform => collider == null ? null : collider.transform;

        /// <summary>True when it hit something.</summary>
        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        /// <summary>The first hit of RaycastAll, or an empty hit (false).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        /// <summary>Every collider box the ray meets (triggers too; a box holding the origin at distance 0),
        /// nearest first; at equal distance the front one (smaller z) first, then the one later in the
        /// hierarchy (drawn on top). A zero direction tests the origin point alone.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var found = new List<RaycastHit2D>();
            float length = direction.magnitude;
            var d = length > 0f ? new Vector3(direction.x / length, direction.y / length, 0f) : Vector3.zero;
            foreach (Collider2D c in Physics2DWorld.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                c.WorldBox(out Vector3 min, out Vector3 max);
                min.z = float.NegativeInfinity;
                max.z = float.PositiveInfinity;
                float t;
                if (length == 0f)
                {
                    if (origin.x < min.x || origin.x > max.x || origin.y < min.y || origin.y > max.y)
                        continue;
                    t = 0f;
                }
                else if (!PhysicsBox.Ray(origin, d, min, max, true, out t) || t > distance)
                {
                    continue;
                }
                found.Add(new RaycastHit2D { collider = c, distance = t });
            }
            return found
                .Select(h => new { hit = h, z = h.collider.transform.position.z, path = Physics2DWorld.HierarchyPath(h.collider.transform) })
                .OrderBy(x => x.hit.distance)
                .ThenBy(x => x.z)
                .ThenByDescending(x => x.path, Physics2DWorld.PathOrder)
                .Select(x => x.hit)
                .ToArray();
        }
    }

    /// <summary>The 2D colliders, and the contact pass run each frame on Engine.FixedStep.</summary>
    static class Physics2DWorld
    {
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static List<ColliderPair<Collider2D>> touching = new List<ColliderPair<Collider2D>>();
        static bool hooked;

        internal static readonly IComparer<List<int>> PathOrder = Comparer<List<int>>.Create(ComparePaths);

        internal static void Register(Collider2D c)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.FixedStep += Step;
            }
            colliders.Add(c);
        }

        internal static List<Collider2D> LiveColliders()
        {
            colliders.RemoveAll(c => c.destroyed);
            return colliders.Where(c => c.Live).ToList();
        }

        struct Entry
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public Vector3 min, max;
        }

        /// <summary>Finds the touching pairs of solid boxes where one has a Rigidbody2D (sort and sweep on
        /// x), then reports the pairs that ended and the pairs that began. A pair ended by a collider
        /// being destroyed, deactivated or disabled still tells the side that remains, as Unity's 2D
        /// physics does by default.</summary>
        static void Step()
        {
            List<Collider2D> live = LiveColliders();
            var boxes = new Entry[live.Count];
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i] = new Entry { collider = live[i], body = live[i].attachedRigidbody };
                live[i].WorldBox(out boxes[i].min, out boxes[i].max);
            }
            Array.Sort(boxes, (x, y) =>
            {
                int byX = x.min.x.CompareTo(y.min.x);
                return byX != 0 ? byX : x.collider.GetInstanceID().CompareTo(y.collider.GetInstanceID());
            });
            var now = new List<ColliderPair<Collider2D>>();
            var nowSet = new HashSet<ColliderPair<Collider2D>>();
            for (int i = 0; i < boxes.Length; i++)
            {
                Entry a = boxes[i];
                if (a.collider.isTrigger)
                    continue;
                for (int j = i + 1; j < boxes.Length && boxes[j].min.x <= a.max.x; j++)
                {
                    Entry b = boxes[j];
                    if (b.collider.isTrigger || (a.body == null && b.body == null))
                        continue;
                    if (ReferenceEquals(a.collider.gameObject, b.collider.gameObject) || (a.body != null && ReferenceEquals(a.body, b.body)))
                        continue;
                    if (a.min.y > b.max.y || b.min.y > a.max.y)
                        continue;
                    var p = new ColliderPair<Collider2D>(a.collider, b.collider);
                    if (nowSet.Add(p))
                        now.Add(p);
                }
            }
            List<ColliderPair<Collider2D>> was = touching;
            var wasSet = new HashSet<ColliderPair<Collider2D>>(was);
            touching = now;
            foreach (ColliderPair<Collider2D> p in was)
            {
                if (!nowSet.Contains(p))
                    Tell(p, "OnCollisionExit2D");
            }
            foreach (ColliderPair<Collider2D> p in now)
            {
                if (!wasSet.Contains(p))
                    Tell(p, "OnCollisionEnter2D");
            }
        }

        static void Tell(ColliderPair<Collider2D> p, string message)
        {
            PhysicsWorld.SendToObject(p.a.gameObject, message, new Collision2D(p.b));
            PhysicsWorld.SendToObject(p.b.gameObject, message, new Collision2D(p.a));
        }

        /// <summary>The root's place among the objects, then the sibling index at each level down.</summary>
        internal static List<int> HierarchyPath(Transform t)
        {
            var path = new List<int>();
            for (; t.parent != null; t = t.parent)
                path.Insert(0, t.GetSiblingIndex());
            path.Insert(0, Engine.objects.IndexOf(t.gameObject));
            return path;
        }

        static int ComparePaths(List<int> x, List<int> y)
        {
            for (int i = 0; i < x.Count && i < y.Count; i++)
            {
                if (x[i] != y[i])
                    return x[i].CompareTo(y[i]);
            }
            return x.Count.CompareTo(y.Count);
        }
    }
}
