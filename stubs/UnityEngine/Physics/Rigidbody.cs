// Stands in for Unity's Rigidbody: holds its spin; torques change it. There is no
// solver, so nothing integrates the motion into the transform (a free body here would fall
// through a world that has no solid floor); a Rigidbody's part is to make triggers report.

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public float maxAngularVelocity { get; set; } = 7f;
        public Vector3 angularVelocity { get; set; }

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
                default:
                    // Acceleration
                    return push * Time.deltaTime;
            }
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5
    }
}
