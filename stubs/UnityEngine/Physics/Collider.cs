// Stands in for Unity's Collider, BoxCollider and SphereCollider: each is a world-space axis-aligned box.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        bool enabledValue = true;

        protected Collider()
        {
            PhysicsWorld.Register(this);
        }

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody => gameObject == null ? null : gameObject.GetComponentInParent<Rigidbody>();

        /// <summary>The world-space box as its corners.</summary>
        internal abstract void WorldBox(out Vector3 min, out Vector3 max);

        /// <summary>The height of the collider's top over the world point (x, z), where it lies over it.</summary>
        internal virtual bool TopAt(float x, float z, out float top)
        {
            WorldBox(out Vector3 min, out Vector3 max);
            top = max.y;
            return x >= min.x && x <= max.x && z >= min.z && z <= max.z;
        }

        /// <summary>Takes part in triggers and queries: enabled, on a live active object that is no placeholder.</summary>
        internal bool Live
        {
            get
            {
                GameObject go = gameObject;
                return !destroyed && enabledValue && go != null && go.activeInHierarchy && go.placeholderOwner == null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            PhysicsBox.Oriented(transform, center, Vector3.Scale(size, transform.lossyScale) * 0.5f, out min, out max);
        }

        /// <summary>Where a ray down from above meets the box, so a turned box is a slope.</summary>
        internal override bool TopAt(float x, float z, out float top)
        {
            WorldBox(out Vector3 min, out Vector3 max);
            Vector3 above = new Vector3(x, max.y + 1f, z);
            Vector3 from = transform.InverseTransformPoint(above) - center;
            Vector3 down = transform.InverseTransformPoint(above + Vector3.down) - center - from;
            Vector3 half = size * 0.5f;
            top = 0f;
            if (!PhysicsBox.Ray(from, down, -half, half, false, out float t))
                return false;
            top = transform.TransformPoint(center + from + down * t).y;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 c = transform.TransformPoint(center);
            min = c - new Vector3(r, r, r);
            max = c + new Vector3(r, r, r);
        }
    }

    /// <summary>Box sums shared by the 3D and 2D colliders.</summary>
    static class PhysicsBox
    {
        /// <summary>The axis-aligned box around a box of the given half size, placed and turned by t.</summary>
        internal static void Oriented(Transform t, Vector3 localCenter, Vector3 half, out Vector3 min, out Vector3 max)
        {
            Vector3 c = t.TransformPoint(localCenter);
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(half.x, 0, 0);
            Vector3 ay = r * new Vector3(0, half.y, 0);
            Vector3 az = r * new Vector3(0, 0, half.z);
            var e = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            min = c - e;
            max = c + e;
        }

        /// <summary>Slab test: the distance along the unit direction d at which the ray enters the box.
        /// False if it misses, or starts inside when startInside is false.</summary>
        internal static bool Ray(Vector3 o, Vector3 d, Vector3 min, Vector3 max, bool startInside, out float enter)
        {
            enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i];
                float t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                }
                if (t1 > enter)
                    enter = t1;
                if (t2 < exit)
                    exit = t2;
                if (enter > exit)
                    return false;
            }
            if (exit < 0f)
                return false;
            if (enter < 0f)
            {
                if (!startInside)
                    return false;
                enter = 0f;
            }
            return true;
        }
    }
}
