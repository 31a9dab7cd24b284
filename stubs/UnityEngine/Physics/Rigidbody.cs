// Stand-in for UnityEngine's Rigidbody, Rigidbody2D, ForceMode and RigidbodyConstraints (the Unity
// engine is not here). Forces wait until the next fixed step, where Physics.Step applies them.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>
    /// Unity also has FreezePosition flags and FreezeRotationZ; only these two exist here, and
    /// Integrate zeroes just those spin axes.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true;
        public RigidbodyConstraints constraints;
        internal Vector3 acceleration, velocityChange, angularAcceleration;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: acceleration += force / mass; break;
                case ForceMode.Acceleration: acceleration += force; break;
                case ForceMode.Impulse: velocityChange += force / mass; break;
                case ForceMode.VelocityChange: velocityChange += force; break;
            }
        }
        // The inertia is taken as the mass, plainly.
        public void AddTorque(Vector3 torque) { angularAcceleration += torque / mass; }

        internal void Integrate(float dt)
        {
            Vector3 a = acceleration, dv = velocityChange, aa = angularAcceleration;
            acceleration = velocityChange = angularAcceleration = Vector3.zero;
            if (isKinematic) return;
            Vector3 v = velocity + a * dt + dv;
            if (useGravity) v += Physics.gravity * dt;
            velocity = v * Math.Max(0f, 1f - drag * dt);
            transform.position += velocity * dt;
            Vector3 w = (angularVelocity + aa * dt) * Math.Max(0f, 1f - angularDrag * dt);
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            angularVelocity = w;
            float speed = w.magnitude;
            if (speed > 1e-6f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed) * transform.rotation;
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Physics.Step moves the object by this velocity alone, with no gravity, unlike a default
        /// dynamic Rigidbody2D in Unity.
        /// </summary>
        public Vector2 velocity;
    }
}
