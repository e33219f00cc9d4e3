// Stand-in for the Unity engine's physics: box colliders, raycasts, a wheel that rolls its body, and
// begin-overlap collision/trigger messages. Plain kinematics, no forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A box: centre at the object's position, size its localScale, axis-aligned (rotation ignored).
    public class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { internal get => isEnabled; set => isEnabled = value; }
        public bool isTrigger { get; set; }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            Transform t = go.tr;
            Vector3 half = t.scale.Abs * 0.5f;
            min = t.pos - half;
            max = Vector3.Add(t.pos, half);
        }

        internal bool Live => !destroyed && isEnabled && (object)go != null && go.activeInHierarchy;

        // The Rigidbody the collider belongs to: on its own object or the nearest parent's.
        internal Rigidbody AttachedBody()
        {
            for (Transform t = go.tr; (object)t != null; t = t.parentTr)
            {
                Rigidbody rb = t.go.GetComponent<Rigidbody>();
                if ((object)rb != null) return rb;
            }
            return null;
        }
    }

    public class WheelCollider : Collider
    {
        internal float spin;
        public float rpm => spin;
        public float motorTorque { get; set; }
        public float brakeTorque { internal get; set; }
        public float steerAngle { get; internal set; }

        // rpm approaches 5 x motorTorque with a 2 s time constant; a brake pulls it to 0 in a
        // fraction of a second. The wheel then rolls its parent's Rigidbody along that body's
        // forward by rpm/60 x 2pi x 0.5 m per second.
        internal void Step(float dt)
        {
            if (brakeTorque > 0f) spin *= MathF.Exp(-dt * 20f);
            else spin += (5f * motorTorque - spin) * (1f - MathF.Exp(-dt / 2f));
            Rigidbody body = null;
            for (Transform t = go.tr.parentTr; (object)t != null && (object)body == null; t = t.parentTr)
                body = t.go.GetComponent<Rigidbody>();
            if ((object)body == null) return;
            Transform bt = body.go.tr;
            bt.pos = Vector3.Add(bt.pos, bt.forward * (spin / 60f * 2f * MathF.PI * 0.5f * dt));
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass { get; set; }
        public bool useGravity { internal get; set; } = true;
        public float mass { internal get; set; } = 1f;
        public CollisionDetectionMode collisionDetectionMode { internal get; set; }
        public RigidbodyConstraints constraints { internal get; set; }
    }

    public class Collision
    {
        internal Collision(GameObject other, ContactPoint[] contacts) { gameObject = other; this.contacts = contacts; }
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point) { this.point = point; }
        public Vector3 point { get; }
    }

    public struct Ray
    {
        internal Vector3 origin, direction;
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.Normalized; }
    }

    public struct RaycastHit
    {
        internal Collider hitCollider;
        internal float distance;
        public Collider collider => hitCollider;
    }

    public static class Physics
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void ResetState() => touching = new HashSet<(int, int)>();

        // The nearest enabled collider on an active object that the ray enters (a ray starting
        // inside a box does not hit that box).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders(true))
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                if (Enter(ray, min, max, out float t) && t < best)
                {
                    best = t;
                    hitInfo.hitCollider = c;
                    hitInfo.distance = t;
                }
            }
            return (object)hitInfo.hitCollider != null;
        }

        static bool Enter(Ray ray, Vector3 min, Vector3 max, out float tEnter)
        {
            tEnter = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (MathF.Abs(d) < 1e-9f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                tEnter = MathF.Max(tEnter, MathF.Min(t1, t2));
                tExit = MathF.Min(tExit, MathF.Max(t1, t2));
            }
            return tEnter <= tExit && tEnter >= 0f;
        }

        static List<Collider> Colliders(bool withWheels)
        {
            var list = new List<Collider>();
            foreach (GameObject g in Engine.objects)
                foreach (Component c in g.components)
                    if (c is Collider col && col.Live && (withWheels || !(col is WheelCollider))) list.Add(col);
            return list;
        }

        // One physics step: wheels roll their bodies, then every pair of colliders that begins to
        // overlap gets its messages. Wheels take no part in overlaps (Unity's wheel touches the
        // ground by a ray, not as a box), nor do two colliders of the same Rigidbody.
        // Messages go to every script on both objects, enabled or not (as in Unity); a collider
        // whose own object has no Rigidbody also reports to the nearest parent holding one (a
        // compound collider). Trigger pairs get OnTriggerEnter(other collider); other pairs
        // OnCollisionEnter(Collision with the other object and one contact at the middle of the
        // overlap).
        internal static void Step(float dt)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is WheelCollider w && w.Live) w.Step(dt);

            List<Collider> cols = Colliders(false);
            var bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++) bodies[i] = cols[i].AttachedBody();
            var now = new HashSet<(int, int)>();
            var begun = new List<(Collider, Collider, Vector3)>();
            for (int i = 0; i < cols.Count; i++)
            {
                Collider a = cols[i];
                a.Bounds(out Vector3 amin, out Vector3 amax);
                Rigidbody abody = bodies[i];
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider b = cols[j];
                    if ((object)abody != null && ReferenceEquals(abody, bodies[j])) continue;
                    b.Bounds(out Vector3 bmin, out Vector3 bmax);
                    bool overlap = true;
                    for (int k = 0; k < 3 && overlap; k++)
                        overlap = amin[k] < bmax[k] && bmin[k] < amax[k];
                    if (!overlap) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    var mid = new Vector3(
                        (MathF.Max(amin.x, bmin.x) + MathF.Min(amax.x, bmax.x)) * 0.5f,
                        (MathF.Max(amin.y, bmin.y) + MathF.Min(amax.y, bmax.y)) * 0.5f,
                        (MathF.Max(amin.z, bmin.z) + MathF.Min(amax.z, bmax.z)) * 0.5f);
                    begun.Add((a, b, mid));
                }
            }
            touching = now;
            foreach ((Collider a, Collider b, Vector3 mid) in begun)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Report(a, b, trigger, mid);
                Report(b, a, trigger, mid);
            }
        }

        static void Report(Collider self, Collider other, bool trigger, Vector3 point)
        {
            if (!self.Live) return;
            var receivers = new List<GameObject> { self.go };
            if ((object)self.go.GetComponent<Rigidbody>() == null)
            {
                Rigidbody body = self.AttachedBody();
                if ((object)body != null) receivers.Add(body.go);
            }
            foreach (GameObject g in receivers)
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed || !g.activeInHierarchy) continue;
                    if (trigger) Engine.Send(mb, "OnTriggerEnter", other);
                    else Engine.Send(mb, "OnCollisionEnter", new Collision(other.go, new[] { new ContactPoint(point) }));
                }
        }
    }
}
