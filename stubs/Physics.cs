// Stand-in for the Unity engine's physics and camera: box colliders, rays, rigidbodies, trigger and collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;

        /// <summary>
        /// Only BoxCollider overrides this, so any other collider is never hit by a raycast in this
        /// stub, unlike Unity.
        /// </summary>
        internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override bool Hit(Ray ray, out float distance)
        {
            distance = 0;
            Vector3 o = transform.LocalPoint(ray.origin), d = transform.LocalPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z) return false;
            float near = 0, far = float.MaxValue;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) near = t1;
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            distance = near;
            return true;
        }

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + new Vector3(size.x * ((i & 1) == 0 ? -0.5f : 0.5f), size.y * ((i & 2) == 0 ? -0.5f : 0.5f), size.z * ((i & 4) == 0 ? -0.5f : 0.5f));
                var w = transform.WorldPoint(corner);
                min = new Vector3(System.Math.Min(min.x, w.x), System.Math.Min(min.y, w.y), System.Math.Min(min.z, w.z));
                max = new Vector3(System.Math.Max(max.x, w.x), System.Math.Max(max.y, w.y), System.Math.Max(max.z, w.z));
            }
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        internal Vector3 force;
        public float mass = 1;
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public void AddForce(Vector3 force) => this.force += force;

        internal void Step(float dt)
        {
            // Only FreezeAll stops the body; other constraint values and freezeRotation are
            // ignored here, unlike Unity.
            if (isKinematic || constraints == RigidbodyConstraints.FreezeAll) { force = Vector3.zero; return; }
            // Gravity is a fixed -9.81 on y rather than a settable Physics.gravity, and there is
            // no drag. Bodies are never pushed apart on contact, unlike Unity; an overlap only
            // sends messages.
            velocity += (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero) * dt + force / mass * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        internal Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        internal Collider collider;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider == null ? null : (collider.attachedRigidbody?.transform ?? collider.transform);
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        static IEnumerable<Collider> Colliders()
        {
            foreach (var go in Host.objects.ToArray())
                if (go.InScene)
                    foreach (var c in go.components) if (c is Collider col && col.enabled && !col.destroyed) yield return col;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            var ray = new Ray(origin, direction);
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            bool found = false;
            foreach (var c in Colliders())
                if (c.Hit(ray, out float d) && d <= best)
                {
                    best = d; found = true;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            return found;
        }

        /// <summary>
        /// Overlaps are found by comparing world-space bounding boxes. Only enter messages and
        /// OnTriggerExit are sent: OnCollisionExit and the Stay messages never fire, unlike Unity.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var go in Host.objects.ToArray())
                if (go.InScene) { var rb = go.GetComponent<Rigidbody>(); if (rb) rb.Step(dt); }

            var all = new List<Collider>(Colliders());
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    a.Bounds(out var amin, out var amax);
                    b.Bounds(out var bmin, out var bmax);
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Host.Broadcast(a.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision(b));
                    Host.Broadcast(b.gameObject, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision(a));
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                {
                    if (a) Host.Broadcast(a.gameObject, "OnTriggerExit", b);
                    if (b) Host.Broadcast(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (var go in Host.objects)
                    if (go.InScene && go.tag == "MainCamera")
                        foreach (var c in go.components) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        float TanHalf => (float)System.Math.Tan(fieldOfView * 0.5 * System.Math.PI / 180);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float x = (2 * pos.x / Screen.width - 1) * TanHalf * Aspect, y = (2 * pos.y / Screen.height - 1) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        internal bool Sees(Vector3 point)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            return p.z > 0.3f && p.z < 1000f && System.Math.Abs(p.x / p.z) <= TanHalf * Aspect && System.Math.Abs(p.y / p.z) <= TanHalf;
        }
    }
}
