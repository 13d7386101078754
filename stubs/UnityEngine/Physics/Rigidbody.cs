// Stands in for Unity's Rigidbody: holds its motion; forces change the velocities. There is no
// solver, so nothing integrates the velocities into the transform (a free body here would fall
// through a world that has no solid floor); a Rigidbody's part is to make triggers report.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += Change(force, mode);
        }

        /// <summary>A torque about the body's own axes; the spin is held to maxAngularVelocity.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
                return;
            Vector3 w = angularVelocity + Change(transform.TransformDirection(torque), mode);
            angularVelocity = Vector3.ClampMagnitude(w, maxAngularVelocity);
        }

        /// <summary>The velocity change a push gives in one frame (mass stands for inertia).</summary>
        Vector3 Change(Vector3 push, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force:
                    return push / m * Time.deltaTime;
                case ForceMode.Acceleration:
                    return push * Time.deltaTime;
                case ForceMode.Impulse:
                    return push / m;
                default:
                    return push;
            }
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }
}
