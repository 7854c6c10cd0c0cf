// Stand-in for Unity's physics (not Unity's code), plain: axis-aligned box colliders (the
// CharacterController is a box too), CharacterController.Move against solid boxes, Rigidbody moved
// by its velocity with position constraints, Linecast and SphereCastAll by layer mask, and
// OnTriggerEnter to both objects when a moving collider starts to overlap a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size)
        {
            min = center - size / 2f;
            max = center + size / 2f;
        }

        public Vector3 center { get { return (min + max) / 2f; } }

        public bool Intersects(Bounds o, float margin = 0f)
        {
            // Boxes that only touch do not intersect here, and a positive margin shrinks them
            // further; Unity's Bounds.Intersects counts touching faces as intersecting and takes
            // no margin.
            for (int a = 0; a < 3; a++) if (min[a] >= o.max[a] - margin || max[a] <= o.min[a] + margin) return false;
            return true;
        }

        public bool Contains(Vector3 p)
        {
            for (int a = 0; a < 3; a++) if (p[a] < min[a] || p[a] > max[a]) return false;
            return true;
        }

        public float Distance(Vector3 p)
        {
            Vector3 d = Vector3.zero;
            for (int a = 0; a < 3; a++) d[a] = Math.Max(Math.Max(min[a] - p[a], 0f), p[a] - max[a]);
            return d.magnitude;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public float distance { get; internal set; }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        internal abstract Bounds LocalBox();

        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBox();
                // Rotation moves the centre but does not widen the box, so a rotated collider
                // keeps its unrotated size; Unity's bounds enclose the rotated box.
                return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(transform.lossyScale, local.max - local.min));
            }
        }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        internal bool Moves
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>() != null || t.GetComponent<CharacterController>() != null) return true;
                }
                return false;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds LocalBox() { return new Bounds(center, size); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2f, height, radius * 2f)); }

        /// <summary>Moves axis by axis, stopping at solid colliders; grounded when a downward move was stopped.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            Vector3 start = transform.position, moved = Vector3.zero;
            bool grounded = false;
            Bounds box = bounds;
            List<Collider> solids = Physics.Live().FindAll(c => !c.isTrigger && !c.transform.IsChildOf(transform));
            for (int axis = 0; axis < 3; axis++)
            {
                float d = motion[axis];
                if (d == 0f) continue;
                foreach (Collider solid in solids)
                {
                    Bounds s = solid.bounds;
                    if (!Overlap(box, s, axis)) continue;
                    // Any solid face ahead stops the move on that axis: there is no step offset,
                    // slope limit or skin width as in Unity's CharacterController.
                    if (d > 0 && s.min[axis] >= box.max[axis] - 1e-3f) d = Math.Min(d, s.min[axis] - box.max[axis]);
                    if (d < 0 && s.max[axis] <= box.min[axis] + 1e-3f && s.max[axis] - box.min[axis] >= d)
                    {
                        d = s.max[axis] - box.min[axis];
                        if (axis == 1) grounded = true;
                    }
                }
                moved[axis] = d;
                box.min[axis] += d;
                box.max[axis] += d;
            }
            transform.position = start + moved;
            velocity = moved / Time.deltaTime;
            isGrounded = grounded;
        }

        static bool Overlap(Bounds a, Bounds b, int skip)
        {
            for (int i = 0; i < 3; i++) if (i != skip && (a.min[i] >= b.max[i] - 1e-3f || a.max[i] <= b.min[i] + 1e-3f)) return false;
            return true;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        static HashSet<long> touching = new HashSet<long>();

        internal static List<Collider> Live() { return Runtime.colliders.FindAll(c => c.Live); }

        static bool InMask(Collider c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        /// <summary>True when the segment crosses a collider on the mask's layers that does not hold its start.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers)
        {
            foreach (Collider c in Live())
            {
                Bounds b = c.bounds;
                if (!InMask(c, layerMask) || b.Contains(start)) continue;
                float enter = 0f, exit = 1f;
                bool hit = true;
                for (int a = 0; a < 3 && hit; a++)
                {
                    float d = end[a] - start[a];
                    if (Math.Abs(d) < 1e-7f)
                    {
                        hit = start[a] >= b.min[a] && start[a] <= b.max[a];
                        continue;
                    }
                    float t1 = (b.min[a] - start[a]) / d, t2 = (b.max[a] - start[a]) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                    hit = enter <= exit;
                }
                if (hit) return true;
            }
            return false;
        }

        /// <summary>Every collider on the mask's layers within radius of the swept segment.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            float length = Math.Min(maxDistance, 10000f);
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Live())
            {
                if (!InMask(c, layerMask)) continue;
                Bounds b = c.bounds;
                float lo = 0f, hi = length;
                for (int i = 0; i < 60; i++)
                {
                    float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                    if (b.Distance(origin + dir * m1) <= b.Distance(origin + dir * m2)) hi = m2; else lo = m1;
                }
                // The distance is where the swept centre comes closest to the box, not where the
                // sphere first touches it as in Unity.
                if (b.Distance(origin + dir * lo) <= radius) hits.Add(new RaycastHit { collider = c, distance = lo });
            }
            return hits.ToArray();
        }

        internal static void Simulate()
        {
            List<Collider> live = Live();
            foreach (Collider c in live)
            {
                Rigidbody body = c.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic) continue;
                // Only velocity moves a body, with no gravity, drag or collision response, and a
                // Rigidbody is moved only through its object's colliders, once per collider.
                Vector3 step = body.velocity * Time.fixedDeltaTime;
                if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0;
                if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0;
                if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0;
                body.transform.position += step;
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            foreach (Collider mover in live)
            {
                if (!mover.Moves) continue;
                Bounds box = mover.bounds;
                foreach (Collider other in live)
                {
                    if (other.gameObject == mover.gameObject || (!mover.isTrigger && !other.isTrigger) || !box.Intersects(other.bounds)) continue;
                    long key = Math.Min(mover.id, other.id) * 100000000L + Math.Max(mover.id, other.id);
                    if (now.Add(key) && !touching.Contains(key)) entered.Add(new[] { mover, other });
                }
            }
            touching = now;
            // Only OnTriggerEnter is sent; Unity also sends OnTriggerStay and OnTriggerExit.
            foreach (Collider[] pair in entered)
            {
                if (pair[0].Live && pair[1].Live) pair[0].gameObject.SendMessage("OnTriggerEnter", pair[1]);
                if (pair[0].Live && pair[1].Live) pair[1].gameObject.SendMessage("OnTriggerEnter", pair[0]);
            }
        }
    }
}
