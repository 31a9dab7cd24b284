// Stand-in for the Unity engine's physics step (the Unity engine is not here): each fixed step moves
// the rigidbodies, finds touching colliders, pushes solid bodies out of what they hit, and reports
// OnCollisionEnter/Stay/Exit and OnTriggerEnter/Stay/Exit to the scripts on both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class Host
    {
        static partial void StepPhysics(float dt) { Physics.Step(dt); }
    }

    public static partial class Physics
    {
        // Colliders closer than this count as touching (Unity's default contact offset).
        const float contactOffset = 0.01f;

        sealed class Contact
        {
            internal Shape a, b;
            internal bool trigger;
        }

        // Pairs touching after the last step. Pairs whose colliders are gone (a Host.Reset included)
        // drop at the next step without Exit, so no reset is needed.
        static Dictionary<(int, int, bool), Contact> touching = new Dictionary<(int, int, bool), Contact>();

        internal static void Step(float dt)
        {
            foreach (GameObject go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (c is Rigidbody rb) rb.Integrate(dt);
                    else if (c is Rigidbody2D rb2) rb2.transform.position += (Vector3)(rb2.velocity * dt);
                }
            }

            var shapes = new List<Shape>();
            foreach (GameObject go in Host.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider col && col.enabled && !col.destroyed)
                    {
                        var s = new Shape { collider = col, body = col.Body() };
                        col.Measure(s);
                        shapes.Add(s);
                    }
            }
            var byBody = new Dictionary<Rigidbody, List<Shape>>();
            foreach (Shape s in shapes)
                if (s.body != null)
                {
                    if (!byBody.TryGetValue(s.body, out List<Shape> list)) byBody[s.body] = list = new List<Shape>();
                    list.Add(s);
                }
            shapes.Sort((p, q) => p.min.x.CompareTo(q.min.x));

            var found = new List<Contact>();
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count && shapes[j].min.x <= shapes[i].max.x + contactOffset; j++)
                {
                    Contact c = Test(shapes[i], shapes[j], byBody);
                    if (c != null) found.Add(c);
                }

            var before = touching;
            touching = new Dictionary<(int, int, bool), Contact>();
            foreach (Contact c in found)
            {
                var key = Key(c);
                touching[key] = c;
                Report(c, before.Remove(key) ? "Stay" : "Enter");
            }
            foreach (Contact c in before.Values)
                if (Alive(c.a.collider) && Alive(c.b.collider)) Report(c, "Exit");
        }

        static (int, int, bool) Key(Contact c)
        {
            int x = c.a.collider.GetInstanceID(), y = c.b.collider.GetInstanceID();
            return (Math.Min(x, y), Math.Max(x, y), c.trigger);
        }
        static bool Alive(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }
        static bool Dynamic(Rigidbody b) { return b != null && !b.isKinematic; }

        // Whether two colliders touch, and the push that separates solid ones.
        static Contact Test(Shape a, Shape b, Dictionary<Rigidbody, List<Shape>> byBody)
        {
            if (a.body == null && b.body == null || ReferenceEquals(a.body, b.body)) return null;
            bool trigger = a.collider.isTrigger || b.collider.isTrigger;
            if (!trigger && !Dynamic(a.body) && !Dynamic(b.body)) return null;
            if (!Separation(a, b, out float sep, out Vector3 n) || sep >= contactOffset) return null;
            var contact = new Contact { a = a, b = b, trigger = trigger };
            if (trigger || sep >= 0f) return contact;
            bool da = Dynamic(a.body), db = Dynamic(b.body);
            // Two dynamic bodies split the overlap evenly whatever their masses, whereas Unity
            // weighs the push by mass; a static or kinematic side never moves.
            float share = da && db ? 0.5f : 1f;
            if (da) Push(a.body, n, -sep * share, byBody);
            if (db) Push(b.body, -n, -sep * share, byBody);
            return contact;
        }

        static void Push(Rigidbody body, Vector3 n, float depth, Dictionary<Rigidbody, List<Shape>> byBody)
        {
            Vector3 d = n * depth;
            body.transform.position += d;
            foreach (Shape s in byBody[body]) s.Shift(d);
            float into = Vector3.Dot(body.velocity, n);
            // Only the velocity into the contact is removed, with no bounce and no friction,
            // though Unity's default physics material has a friction of 0.6.
            if (into < 0f) body.velocity -= n * into;
        }

        // Signed distance between the shapes (negative when they overlap) and the normal from b to a.
        static bool Separation(Shape a, Shape b, out float sep, out Vector3 n)
        {
            sep = 0f; n = Vector3.right;
            for (int k = 0; k < 3; k++)
                if (Get(a.min, k) > Get(b.max, k) + contactOffset || Get(b.min, k) > Get(a.max, k) + contactOffset) return false;
            if (a.round && b.round)
            {
                Vector3 d = a.center - b.center;
                float dist = d.magnitude;
                sep = dist - a.radius - b.radius;
                if (dist > 1e-6f) n = d / dist;
                return true;
            }
            if (a.round) return SphereBox(a, b, out sep, out n);
            if (b.round) { bool hit = SphereBox(b, a, out sep, out n); n = -n; return hit; }
            // Two boxes are compared by their world-aligned bounds and separated along the axis of
            // least overlap, so rotated boxes touch sooner here than their true shapes would in
            // Unity.
            float least = float.PositiveInfinity;
            for (int k = 0; k < 3; k++)
            {
                float overlap = Math.Min(Get(a.max, k), Get(b.max, k)) - Math.Max(Get(a.min, k), Get(b.min, k));
                if (overlap >= least) continue;
                least = overlap;
                n = Axis(k, Get(a.center, k) < Get(b.center, k) ? -1f : 1f);
            }
            sep = -least;
            return true;
        }

        static bool SphereBox(Shape s, Shape box, out float sep, out Vector3 n)
        {
            Vector3 c = s.center;
            var p = new Vector3(Math.Max(box.min.x, Math.Min(c.x, box.max.x)), Math.Max(box.min.y, Math.Min(c.y, box.max.y)), Math.Max(box.min.z, Math.Min(c.z, box.max.z)));
            Vector3 d = c - p;
            float dist = d.magnitude;
            if (dist > 1e-6f) { sep = dist - s.radius; n = d / dist; return true; }
            float least = float.PositiveInfinity;
            n = Vector3.right;
            for (int k = 0; k < 3; k++)
            {
                float down = Get(c, k) - Get(box.min, k), up = Get(box.max, k) - Get(c, k);
                if (down < least) { least = down; n = Axis(k, -1f); }
                if (up < least) { least = up; n = Axis(k, 1f); }
            }
            sep = -(least + s.radius);
            return true;
        }

        static float Get(Vector3 v, int k) { return k == 0 ? v.x : k == 1 ? v.y : v.z; }
        static Vector3 Axis(int k, float sign) { return new Vector3(k == 0 ? sign : 0f, k == 1 ? sign : 0f, k == 2 ? sign : 0f); }

        static void Report(Contact c, string phase)
        {
            Collider ca = c.a.collider, cb = c.b.collider;
            Rigidbody ba = c.a.body, bb = c.b.body;
            if (c.trigger)
            {
                Send(ca, ba, "OnTrigger" + phase, cb);
                Send(cb, bb, "OnTrigger" + phase, ca);
                return;
            }
            Vector3 va = Velocity(ba), vb = Velocity(bb);
            Send(ca, ba, "OnCollision" + phase, new Collision(cb, bb, vb - va));
            Send(cb, bb, "OnCollision" + phase, new Collision(ca, ba, va - vb));
        }
        static Vector3 Velocity(Rigidbody b) { return b != null && !b.destroyed ? b.velocity : Vector3.zero; }

        // To the scripts on the collider's object and on its rigidbody's object; as in Unity, disabled
        // scripts get these messages too.
        static void Send(Collider c, Rigidbody body, string message, object arg)
        {
            SendTo(c.gameObject, message, arg);
            if (body != null && body.gameObject != c.gameObject) SendTo(body.gameObject, message, arg);
        }
        static void SendTo(GameObject go, string message, object arg)
        {
            if (!go.destroyed && go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
