// Stand-in for the Unity engine (UnityEngine): plain physics. A collider is an axis-aligned box
// around its transform (size times scale); rays and sphere casts test enabled colliders by layer
// mask; each fixed step reports touching pairs (one with a body that is not kinematic) and moves
// legacy particles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Min and Max make an axis-aligned box that ignores the object's rotation, unlike a Unity
    /// BoxCollider, which turns with its transform.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center, size = Vector3.one;
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var r = t.gameObject.rigidbody; if (r != null) return r; } return null; }
        }
        internal Vector3 Min => transform.position + Vector3.Scale(center, transform.lossyScale) - Half;
        internal Vector3 Max => transform.position + Vector3.Scale(center, transform.lossyScale) + Half;
        Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }

        internal bool Contains(Vector3 p) => p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z;

        /// <summary>Distance along the ray to the box grown by pad, or null.</summary>
        internal float? Hit(Vector3 o, Vector3 d, float pad)
        {
            Vector3 lo = Min - Vector3.one * pad, hi = Max + Vector3.one * pad;
            float tmin = 0, tmax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Math.Abs(di) < 1e-8f) { if (oi < l || oi > h) return null; continue; }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return null;
            }
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity's
            // raycasts miss colliders that contain their origin.
            return tmin;
        }
    }
    public class BoxCollider : Collider { }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) => position = p;
        /// <summary>Pushes the body away from the explosion, weaker with distance, none beyond radius.</summary>
        public void AddExplosionForce(float force, Vector3 at, float radius, float upwards, ForceMode mode)
        {
            // The upwards argument and mass play no part here, unlike Unity.
            Vector3 d = position - at;
            float k = radius > 0 ? 1 - d.magnitude / radius : 1;
            if (k <= 0 || isKinematic) return;
            velocity += d.normalized * (force * k * (mode == ForceMode.Force ? Time.deltaTime : 1));
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders(int mask) =>
            Engine.Active<Collider>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray, out hit, distance, ~(1 << 2));
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) => Raycast(ray.origin, ray.direction, out hit, distance, mask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int mask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            var hits = Colliders(mask).Select(c => (c, t: c.Hit(origin, d, 0))).Where(h => h.t != null && h.t <= distance).OrderBy(h => h.t).ToList();
            if (hits.Count == 0) return false;
            var (col, t) = hits[0];
            Vector3 p = origin + d * t.Value;
            // The normal is the reversed ray direction, not the surface normal Unity reports.
            hit = new RaycastHit { collider = col, distance = t.Value, point = p, normal = -d };
            return true;
        }

        /// <summary>Every collider the sphere touches along its way.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int mask) =>
            Colliders(mask).Select(c => (c, t: c.Hit(origin, direction.normalized, radius))).Where(h => h.t != null && h.t <= distance)
                .Select(h => new RaycastHit { collider = h.c, distance = h.t.Value, point = h.c.transform.position }).ToArray();

        static bool Related(Transform a, Transform b) => a.root == b.root;
        static bool Dynamic(Collider c) { var rb = c.attachedRigidbody; return rb != null && !rb.isKinematic; }
        static bool Overlap(Collider a, Collider b) =>
            a.Min.x <= b.Max.x && a.Max.x >= b.Min.x && a.Min.y <= b.Max.y && a.Max.y >= b.Min.y && a.Min.z <= b.Max.z && a.Max.z >= b.Min.z;

        /// <summary>One fixed step: bodies move with their velocity; touching pairs, one of them a body that
        /// is not kinematic, get OnCollisionEnter (first step) or OnCollisionStay (later steps); particles
        /// fly and hit.</summary>
        internal static void Step()
        {
            // No gravity is added and overlapping bodies are not pushed apart, unlike Unity, which
            // applies gravity by default and resolves contacts.
            foreach (var rb in Engine.Active<Rigidbody>())
                if (!rb.isKinematic && rb.velocity.sqrMagnitude > 0) rb.position += rb.velocity * Time.deltaTime;

            var cols = Colliders(-1);
            var dynamic = cols.Select(Dynamic).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!(dynamic[i] || dynamic[j]) || Related(a.transform, b.transform) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    string msg = touching.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                    if (a.gameObject.running) a.gameObject.SendMessage(msg, new Collision { collider = b });
                    if (b.gameObject.running) b.gameObject.SendMessage(msg, new Collision { collider = a });
                }
            // Pairs that stop touching get no OnCollisionExit, which Unity sends.
            touching = now;

            foreach (var e in Engine.Active<ParticleEmitter>())
                foreach (var p in e.particles.ToList())
                {
                    Vector3 from = p.position, step = p.velocity * Time.deltaTime;
                    p.position += step;
                    p.energy -= Time.deltaTime;
                    Collider hit = step.sqrMagnitude > 0 ? cols.Where(c => c.gameObject.running && c.enabled && !Related(c.transform, e.transform) && !c.Contains(from))
                        .Select(c => (c, t: c.Hit(from, step.normalized, 0))).Where(h => h.t != null && h.t <= step.magnitude).OrderBy(h => h.t).Select(h => h.c).FirstOrDefault() : null;
                    if (hit != null) { e.particles.Remove(p); hit.gameObject.SendMessage("OnParticleCollision", e.gameObject); }
                    else if (p.energy <= 0) e.particles.Remove(p);
                }
        }
    }
}
