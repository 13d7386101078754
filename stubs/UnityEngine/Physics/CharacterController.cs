// Stands in for Unity's CharacterController: Move walks the object and stands it on the solid tops under
// its feet, or on the ground plane y = 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;

        public bool isGrounded { get; private set; }

        /// <summary>Moves by motion and stands on the highest solid top under the feet that a step of 0.3
        /// or a slope up to 45 degrees (Unity's defaults) reaches from where they were; it never sinks
        /// below y = 0. Tells the controller's scripts (OnControllerColliderHit) of each solid collider
        /// under its feet when it stands.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return CollisionFlags.None;
            Vector3 from = transform.position, p = from + motion;
            float reach = Mathf.Max(from.y, p.y) + 0.3f + new Vector2(motion.x, motion.z).magnitude;
            float ground = 0f;
            List<Collider> solids = PhysicsWorld.LiveColliders().FindAll(c => !c.isTrigger && c.gameObject != gameObject);
            foreach (Collider c in solids)
            {
                if (c.TopAt(p.x, p.z, out float top) && top > ground && top <= reach)
                    ground = top;
            }
            if (p.y < ground)
                p.y = ground;
            isGrounded = p.y == ground;
            transform.position = p;
            if (isGrounded)
            {
                foreach (Collider c in solids)
                {
                    if (c.TopAt(p.x, p.z, out float top) && Mathf.Abs(p.y - top) <= 0.05f)
                        PhysicsWorld.SendToObject(gameObject, "OnControllerColliderHit", new ControllerColliderHit(c));
                }
            }
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            float h = Mathf.Max(height * Mathf.Abs(s.y) * 0.5f, r);
            Vector3 c = transform.TransformPoint(center);
            min = c - new Vector3(r, h, r);
            max = c + new Vector3(r, h, r);
        }
    }

    public class ControllerColliderHit
    {
        internal ControllerColliderHit(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }
}
