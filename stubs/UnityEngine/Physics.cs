// Stand-in for Unity's physics: rigid bodies integrated each fixed step under Physics.gravity, and spheres with a
// rigid body tested against box colliders (axis-aligned world boxes): triggers send OnTriggerEnter, solid boxes push
// the sphere out, bounce it with the PhysicMaterial bounciness and send OnCollisionEnter; SphereCast against boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class PhysicMaterial : Object
    {
        public float bounciness { get; set; }
    }

    public class Collider : Component
    {
        public Collider() { Physics.s_Colliders.Add(this); }
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        internal bool Live { get { return enabled && !m_Destroyed && gameObject != null && !gameObject.m_IsAsset && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // The world box that holds the rotated, scaled box.
        public override Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 e = Vector3.Scale(transform.lossyScale, size) * 0.5f;
                Vector3 x = r * new Vector3(e.x, 0, 0), y = r * new Vector3(0, e.y, 0), z = r * new Vector3(0, 0, e.z);
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                b.extents = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
                return b;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius)); } }
    }

    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        internal Vector3 m_Acceleration;
        internal bool m_Sleeping;

        public Rigidbody() { Physics.s_Bodies.Add(this); }
        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; if (value != Vector3.zero) m_Sleeping = false; } }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;

        public void Sleep() { m_Velocity = angularVelocity = m_Acceleration = Vector3.zero; m_Sleeping = true; }
        public void WakeUp() { m_Sleeping = false; }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: m_Acceleration += force / mass; break;
                case ForceMode.Acceleration: m_Acceleration += force; break;
                case ForceMode.Impulse: m_Velocity += force / mass; break;
                case ForceMode.VelocityChange: m_Velocity += force; break;
            }
        }
    }

    public class Collision
    {
        internal Collider m_Other;
        public GameObject gameObject { get { return m_Other.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // Below this closing speed a contact does not bounce (Unity's bounce threshold).
        const float BounceThreshold = 2f;
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();

        static Physics() { Host.AddFixedSystem(Step); }

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            s_Bodies.RemoveAll(b => b.m_Destroyed);
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            foreach (Rigidbody b in s_Bodies.ToArray())
            {
                if (b.isKinematic || b.m_Sleeping || b.gameObject == null || b.gameObject.m_IsAsset || !b.gameObject.activeInHierarchy) continue;
                b.velocity += ((b.useGravity ? gravity : Vector3.zero) + b.m_Acceleration) * dt;
                b.transform.position += b.velocity * dt;
                b.m_Acceleration = Vector3.zero;
            }

            HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
            List<Action> messages = new List<Action>();
            List<Collider> all = s_Colliders.FindAll(c => c.Live);
            foreach (Collider c in all)
            {
                SphereCollider sphere = c as SphereCollider;
                Rigidbody body = c.attachedRigidbody;
                if (sphere == null || body == null) continue;
                foreach (Collider other in all)
                {
                    BoxCollider box = other as BoxCollider;
                    if (box == null || box.gameObject == sphere.gameObject) continue;
                    bool trigger = sphere.isTrigger || box.isTrigger;
                    if (!trigger && body.isKinematic) continue;
                    Vector3 normal;
                    float depth;
                    if (!Overlap(sphere.bounds.center, sphere.WorldRadius, box.bounds, out normal, out depth)) continue;
                    if (!trigger)
                    {
                        body.transform.position += normal * depth;
                        float vn = Vector3.Dot(body.velocity, normal);
                        if (vn < 0)
                        {
                            float bounce = -vn < BounceThreshold ? 0f : Math.Max(Bounciness(sphere), Bounciness(box));
                            body.velocity -= normal * (vn * (1f + bounce));
                        }
                    }
                    if (!contacts.Add((sphere, box)) || s_Contacts.Contains((sphere, box))) continue;
                    string message = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
                    object toSphere = trigger ? box : new Collision { m_Other = box }, toBox = trigger ? sphere : new Collision { m_Other = sphere };
                    messages.Add(() => Host.SendMessage(sphere.gameObject, message, toSphere));
                    messages.Add(() => Host.SendMessage(box.gameObject, message, toBox));
                }
            }
            s_Contacts = contacts;
            foreach (Action send in messages) send();
        }

        static float Bounciness(Collider c) { return c.material != null ? c.material.bounciness : 0f; }

        // Sphere against box: the way out (normal) and how deep the sphere is in.
        static bool Overlap(Vector3 center, float radius, Bounds box, out Vector3 normal, out float depth)
        {
            Vector3 d = center - box.ClosestPoint(center);
            float dist = d.magnitude;
            if (dist > 1e-6f)
            {
                normal = d / dist;
                depth = radius - dist;
                return depth > 0;
            }
            // The centre is inside: leave through the nearest face.
            normal = Vector3.zero;
            depth = float.MaxValue;
            Vector3 lo = box.min, hi = box.max;
            for (int i = 0; i < 3; i++)
            {
                Vector3 axis = Vector3.zero;
                axis[i] = 1f;
                if (hi[i] - center[i] < depth) { depth = hi[i] - center[i]; normal = axis; }
                if (center[i] - lo[i] < depth) { depth = center[i] - lo[i]; normal = -axis; }
            }
            depth += radius;
            return true;
        }

        // The sphere moved along direction from origin hits the nearest box (one it does not start in) within distance.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            float best = distance;
            bool hit = false;
            foreach (Collider c in s_Colliders)
            {
                if (!(c is BoxCollider) || !c.Live) continue;
                Bounds b = c.bounds;
                b.extents += Vector3.one * radius;
                float enter = 0f, exit = float.MaxValue;
                int face = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-8f)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i]) exit = -1f;
                        continue;
                    }
                    float t0 = (b.min[i] - origin[i]) / dir[i], t1 = (b.max[i] - origin[i]) / dir[i];
                    if (t0 > t1) { float t = t0; t0 = t1; t1 = t; }
                    if (t0 > enter) { enter = t0; face = i; }
                    exit = Math.Min(exit, t1);
                }
                if (face < 0 || enter > exit || enter > best) continue;
                best = enter;
                hit = true;
                Vector3 normal = Vector3.zero;
                normal[face] = -Math.Sign(dir[face]);
                hitInfo.point = origin + dir * enter - normal * radius;
                hitInfo.collider = c;
            }
            return hit;
        }
    }
}
