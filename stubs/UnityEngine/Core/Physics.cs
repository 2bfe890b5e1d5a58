// Stand-in for the Unity engine (UnityEngine physics: Collider kinds, Rigidbody, Collision, Physics, Ray): plain, headless.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum CollisionFlags { None = 0 }

    /// <summary>A collider: world bounds from the transform; overlaps start contacts each fixed step (see Physics).</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.m_parent)
                {
                    var rb = t.m_gameObject.GetComponent(typeof(Rigidbody)) as Rigidbody;
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public Bounds bounds { get { Vector3 c, s; LocalBox(out c, out s); return WorldBox(transform, c, s); } }

        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.zero; }

        /// <summary>The axis-aligned world box around a local box (rotation and lossy scale applied).</summary>
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            var scale = t.lossyScale;
            var half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) * 0.5f;
            var rot = t.rotation;
            Vector3 ax = rot * new Vector3(half.x, 0, 0), ay = rot * new Vector3(0, half.y, 0), az = rot * new Vector3(0, 0, half.z);
            var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(t.TransformPoint(center), ext * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            if (sharedMesh == null) { c = Vector3.zero; s = Vector3.zero; return; }
            var b = sharedMesh.bounds;
            c = b.center;
            s = b.size;
        }
    }

    /// <summary>A capsule collider moved by Move (no collision resolution); it meets triggers without a Rigidbody.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        /// <summary>
        /// The whole motion is applied with no collision, slope or step handling, and no flags are
        /// ever reported, whereas Unity's CharacterController slides along colliders and returns
        /// the sides it touched.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            float d = radius * 2f;
            s = new Vector3(d, Math.Max(height, d), d);
        }
    }

    /// <summary>A wheel: state only (it takes no part in contacts). GetWorldPose gives the transform's pose.</summary>
    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float steerAngle { get; set; }
        public float motorTorque { get; set; }
        public float rpm { get; set; }
        /// <summary>True by default (the wheel stands on the road); the host may change it.</summary>
        public bool isGrounded { get; set; } = true;

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.TransformPoint(center);
            quat = transform.rotation;
        }

        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (radius * 2f); }
    }

    /// <summary>A body: keeps the values it is given; forces, gravity and joints are not simulated.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// Velocity and angular velocity are only stored, and nothing in this stub moves the
        /// transform from them, whereas Unity integrates them into the body's position and rotation
        /// every physics step.
        /// </summary>
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 centerOfMass { get; set; }

        /// <summary>
        /// These have empty bodies here, so force, torque and explosion force change no velocity,
        /// whereas Unity adds them to the body according to the ForceMode.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f) { }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    /// <summary>What OnCollisionEnter/Exit receive: the other side of the contact.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        Vector3 m_direction;
        public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
        public Ray(Vector3 origin, Vector3 direction) : this() { this.origin = origin; this.direction = direction; }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + m_direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    /// <summary>
    /// Plain physics. Each fixed step, enabled colliders (not wheels) on active objects whose world bounds
    /// overlap, one side with a Rigidbody (or a CharacterController meeting a trigger), start a contact once:
    /// OnTriggerEnter(Collider) when either is a trigger, else OnCollisionEnter(Collision); OnTriggerExit /
    /// OnCollisionExit when they part. Raycast hits collider bounds.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        internal static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_contacts = new Dictionary<long, KeyValuePair<Collider, Collider>>();

        static bool Live(Collider c)
        {
            return !c.m_destroyed && c.enabled && !(c is WheelCollider) && !c.m_gameObject.m_asset && c.m_gameObject.activeInHierarchy;
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var c in EngineHost.s_components)
            {
                var col = c as Collider;
                if (!ReferenceEquals(col, null) && Live(col)) list.Add(col);
            }
            return list;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        internal static void Step()
        {
            var cols = LiveColliders();
            var bounds = new Bounds[cols.Count];
            var bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++) { bounds[i] = cols[i].bounds; bodies[i] = cols[i].attachedRigidbody; }
            var now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
            var entered = new List<int[]>();
            var order = new int[cols.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (x, y) => x == y ? 0 : bounds[x].min.x != bounds[y].min.x ? bounds[x].min.x.CompareTo(bounds[y].min.x) : x.CompareTo(y));
            for (int oi = 0; oi < order.Length; oi++)
            {
                int i = order[oi];
                float maxX = bounds[i].max.x;
                for (int oj = oi + 1; oj < order.Length && bounds[order[oj]].min.x <= maxX; oj++)
                {
                    int j = order[oj];
                    if (j < i) { int tmp = i; i = j; j = tmp; }
                    Collider a = cols[i], b = cols[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Overlap is tested on axis-aligned world bounds only, so rotated boxes,
                    // capsules and meshes touch sooner than in Unity, which tests the real shapes.
                    bool skip = (bodies[i] == null && bodies[j] == null && !(trigger && (a is CharacterController || b is CharacterController)))
                        || (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) || !Overlap(bounds[i], bounds[j]);
                    if (!skip)
                    {
                        long key = Key(a, b);
                        now[key] = new KeyValuePair<Collider, Collider>(a, b);
                        if (!s_contacts.ContainsKey(key)) entered.Add(new[] { i, j });
                    }
                    i = order[oi];
                }
            }
            entered.Sort((x, y) => x[0] != y[0] ? x[0].CompareTo(y[0]) : x[1].CompareTo(y[1]));
            var ended = new List<KeyValuePair<Collider, Collider>>();
            foreach (var pair in s_contacts)
                if (!now.ContainsKey(pair.Key)) ended.Add(pair.Value);
            s_contacts.Clear();
            foreach (var pair in now) s_contacts[pair.Key] = pair.Value;

            foreach (var e in entered)
            {
                int i = e[0], j = e[1];
                if (!Live(cols[i]) || !Live(cols[j])) continue;
                Contact(cols[i], cols[j], bodies[i], bodies[j], bounds[i], bounds[j], true);
            }
            foreach (var pair in ended)
            {
                Collider a = pair.Key, b = pair.Value;
                if (!Live(a) || !Live(b)) continue;
                Contact(a, b, a.attachedRigidbody, b.attachedRigidbody, a.bounds, b.bounds, false);
            }
        }

        static long Key(Collider a, Collider b) { return ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID(); }

        static void Contact(Collider a, Collider b, Rigidbody ra, Rigidbody rb, Bounds ba, Bounds bb, bool enter)
        {
            // Only enter and exit are sent here, whereas Unity also sends OnTriggerStay and
            // OnCollisionStay every step while the contact lasts.
            if (a.isTrigger || b.isTrigger)
            {
                string msg = enter ? "OnTriggerEnter" : "OnTriggerExit";
                Send(a, ra, msg, b);
                Send(b, rb, msg, a);
                return;
            }
            var min = Vector3.Max(ba.min, bb.min);
            var max = Vector3.Min(ba.max, bb.max);
            var point = (min + max) * 0.5f;
            string name = enter ? "OnCollisionEnter" : "OnCollisionExit";
            Send(a, ra, name, MakeCollision(b, rb, point));
            Send(b, rb, name, MakeCollision(a, ra, point));
        }

        static Collision MakeCollision(Collider other, Rigidbody otherBody, Vector3 point)
        {
            return new Collision
            {
                collider = other,
                gameObject = otherBody != null ? otherBody.gameObject : other.gameObject,
                contacts = new[] { new ContactPoint { point = point } }
            };
        }

        static void Send(Collider c, Rigidbody body, string message, object arg)
        {
            EngineHost.SendToObject(c.gameObject, message, arg);
            if (body != null && !ReferenceEquals(body.gameObject, c.gameObject)) EngineHost.SendToObject(body.gameObject, message, arg);
        }

        // ---- queries ----
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        /// <summary>Hits against collider bounds, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                // The ray is tested against the bounds box, not the collider's shape, and a ray
                // that starts inside a box hits it at distance zero, whereas Unity's Raycast
                // ignores colliders that contain the ray's origin.
                if (RayBox(origin, dir, c.bounds, out t) && t <= maxDistance)
                    hits.Add(new RaycastHit { point = origin + dir * t, distance = t });
            }
            // Hits are sorted nearest first here, whereas Unity's RaycastAll returns hits in no
            // guaranteed order.
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t)
        {
            float tmin = 0f, tmax = float.PositiveInfinity;
            Vector3 min = b.min, max = b.max;
            for (int k = 0; k < 3; k++)
            {
                float ok = o[k], dk = d[k];
                if (Math.Abs(dk) < 1e-9f)
                {
                    if (ok < min[k] || ok > max[k]) { t = 0; return false; }
                    continue;
                }
                float t1 = (min[k] - ok) / dk, t2 = (max[k] - ok) / dk;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) { t = 0; return false; }
            }
            t = tmin;
            return true;
        }
    }
}
