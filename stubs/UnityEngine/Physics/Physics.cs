// Stand-in for UnityEngine's Physics queries, RaycastHit, Ray, LayerMask and Physics2D (the Unity
// engine is not here). Rays are tested against the colliders' world shapes (spheres, or the bounds of
// boxes and capsules); the scene has no 2D colliders, so Physics2D finds nothing.
using System;

namespace UnityEngine
{
    public static partial class Physics
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);

        // The project's physics settings are not here; for the scripts' top-down XY plane gravity is
        // off, since Unity's default (0, -9.81, 0) would pull bodies down the screen. Hosts may set it.
        public static Vector3 gravity = Vector3.zero;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Cast(ray.origin, ray.direction, float.PositiveInfinity, DefaultRaycastLayers, out hitInfo);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask, out RaycastHit hit);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, maxDistance, DefaultRaycastLayers, out hitInfo);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask, out hitInfo);
        }

        // Nearest hit of enabled colliders (triggers too, as Unity's default) on active scene objects
        // whose layer is in the mask; a ray that starts inside a collider does not hit it.
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float length = direction.magnitude;
            if (length < 1e-6f || maxDistance <= 0f) return false;
            Vector3 d = direction / length;
            float best = float.PositiveInfinity;
            var s = new Shape();
            foreach (GameObject go in Host.SceneObjects())
            {
                if (((1 << go.layer) & layerMask) == 0 || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is Collider col) || !col.enabled || col.destroyed) continue;
                    s.collider = col;
                    col.Measure(s);
                    if (!s.Ray(origin, d, out float t) || t > maxDistance || t >= best) continue;
                    best = t;
                    hit = new RaycastHit(origin + d * t, col);
                }
            }
            return !float.IsPositiveInfinity(best);
        }

        // The world shape of one collider for this step.
        internal sealed class Shape
        {
            internal Collider collider;
            internal Rigidbody body;
            internal bool round;
            internal Vector3 center, min, max;
            internal float radius;

            internal void Shift(Vector3 d) { center += d; min += d; max += d; }

            internal bool Ray(Vector3 o, Vector3 d, out float t)
            {
                t = 0f;
                if (round)
                {
                    Vector3 oc = o - center;
                    float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - radius * radius;
                    if (c <= 0f) return false;
                    float disc = b * b - c;
                    if (disc < 0f) return false;
                    t = -b - (float)Math.Sqrt(disc);
                    return t >= 0f;
                }
                if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z) return false;
                float near = 0f, far = float.PositiveInfinity;
                return Slab(o.x, d.x, min.x, max.x, ref near, ref far) && Slab(o.y, d.y, min.y, max.y, ref near, ref far)
                    && Slab(o.z, d.z, min.z, max.z, ref near, ref far) && (t = near) >= 0f;
            }
            static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
            {
                if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
                float a = (lo - o) / d, b = (hi - o) / d;
                if (a > b) { float x = a; a = b; b = x; }
                near = Math.Max(near, a); far = Math.Min(far, b);
                return near <= far;
            }
        }

    }

    public struct RaycastHit
    {
        internal RaycastHit(Vector3 point, Collider collider) { this.point = point; this.collider = collider; }
        public Vector3 point { get; private set; }
        public Collider collider { get; private set; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct LayerMask
    {
        // Layers 0-7 are Unity's built-in ones; from 8 up, the layers the scripts name.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Brass", "MiniMapFow" };
        int mask;

        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int layer = NameToLayer(n); if (layer >= 0) m |= 1 << layer; }
            return m;
        }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) { return null; }
    }
}
