// Stands in for Unity's CharacterController: Move walks the object and stands it on the ground plane y = 0.
using System;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;

        public bool isGrounded { get; private set; }

        /// <summary>Moves by motion; below y = 0 it stops on the ground. Tells the controller's scripts
        /// (OnControllerColliderHit) of each solid collider under its feet when it stands.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return CollisionFlags.None;
            Vector3 p = transform.position + motion;
            if (p.y < 0f)
                p.y = 0f;
            isGrounded = p.y == 0f;
            transform.position = p;
            if (isGrounded)
                HitGround(p);
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        void HitGround(Vector3 foot)
        {
            const float tolerance = 0.05f;
            foreach (Collider c in PhysicsWorld.LiveColliders())
            {
                if (c.isTrigger || c == this || c.gameObject == gameObject)
                    continue;
                c.WorldBox(out Vector3 min, out Vector3 max);
                if (foot.x < min.x || foot.x > max.x || foot.z < min.z || foot.z > max.z)
                    continue;
                if (foot.y < min.y - tolerance || foot.y > max.y + tolerance)
                    continue;
                var hit = new ControllerColliderHit(c);
                PhysicsWorld.SendToObject(gameObject, "OnControllerColliderHit", hit);
            }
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
