// Stand-in for UnityEngine's Collider, BoxCollider, SphereCollider, CapsuleCollider, Collider2D and
// Collision (the Unity engine is not here). Each collider measures itself in the world as a sphere or
// as the axis-aligned bounds of its (rotated, scaled) box, which is what Physics tests.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody Body() { return GetComponentInParent<Rigidbody>(); }
        internal virtual void Measure(Physics.Shape s) { Box(Vector3.zero, Vector3.zero, s); }

        // World bounds of a box given by its local center and half size.
        internal void Box(Vector3 center, Vector3 half, Physics.Shape s)
        {
            Transform t = transform;
            Vector3 sc = t.lossyScale;
            Quaternion q = t.rotation;
            Vector3 ax = q * new Vector3(half.x * sc.x, 0f, 0f), ay = q * new Vector3(0f, half.y * sc.y, 0f), az = q * new Vector3(0f, 0f, half.z * sc.z);
            var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            s.round = false;
            s.center = t.TransformPoint(center);
            s.min = s.center - e; s.max = s.center + e;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void Measure(Physics.Shape s) { Box(center, size * 0.5f, s); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override void Measure(Physics.Shape s)
        {
            Vector3 sc = transform.lossyScale;
            s.round = true;
            s.center = transform.TransformPoint(center);
            s.radius = Math.Abs(radius) * Math.Max(Math.Abs(sc.x), Math.Max(Math.Abs(sc.y), Math.Abs(sc.z)));
            var e = new Vector3(s.radius, s.radius, s.radius);
            s.min = s.center - e; s.max = s.center + e;
        }
    }

    // Tested as the box of its bounds. direction: 0 = X, 1 = Y, 2 = Z.
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override void Measure(Physics.Shape s)
        {
            float r = Math.Abs(radius), h = Math.Max(r, Math.Abs(height) * 0.5f);
            Box(center, new Vector3(direction == 0 ? h : r, direction == 1 ? h : r, direction == 2 ? h : r), s);
        }
    }

    public class Collider2D : Behaviour { }

    public class Collision
    {
        internal Collider other;
        internal Rigidbody body;
        internal Collision(Collider other, Rigidbody body, Vector3 relativeVelocity) { this.other = other; this.body = body; this.relativeVelocity = relativeVelocity; }

        public Collider collider { get { return other; } }
        public GameObject gameObject { get { return body != null ? body.gameObject : other.gameObject; } }
        public Vector3 relativeVelocity { get; private set; }
    }
}
