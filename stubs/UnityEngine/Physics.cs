// Stand-in for the Unity engine (not the engine): colliders as axis-aligned boxes, raycasts
// against them, simple rigid bodies, the character controller and a straight-line nav agent.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;

        internal virtual Vector3 Size { get { return Vector3.one; } }

        /// <summary>The box the collider stands for, in world space.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Rotation is left out, so a turned collider keeps its unturned extent. Unity's
                // bounds instead enclose the collider as rotated.
                return new Bounds(transform.TransformPoint(center), Vector3.Scale(Size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
            }
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size * 0.5f; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size { get { return size; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        /// <summary>
        /// The capsule becomes a box of its outer size standing along y, while Unity keeps a
        /// rounded capsule whose axis may lie along x, y or z.
        /// </summary>
        internal override Vector3 Size { get { return new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius); } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Size { get { return new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius); } }

        /// <summary>Moves by speed × deltaTime on the ground plane.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0;
            transform.position = transform.position + speed * Time.deltaTime;
            return true;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>The nearest enabled collider of an active object on the mask's layers; a collider that
        /// holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            float best = maxDistance;
            bool hit = false;
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    if (col == null || !col.enabled) continue;
                    Bounds box = col.bounds;
                    float t;
                    Vector3 normal;
                    if (Intersect(origin - box.center, dir, box.size * 0.5f, out t, out normal) && t <= best)
                    {
                        best = t;
                        hit = true;
                        hitInfo = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = col };
                    }
                }
            }
            return hit;
        }

        static bool Intersect(Vector3 o, Vector3 d, Vector3 half, out float tEnter, out Vector3 normal)
        {
            tEnter = 0f;
            normal = Vector3.zero;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { half.x, half.y, half.z };
            if (Math.Abs(o.x) <= half.x && Math.Abs(o.y) <= half.y && Math.Abs(o.z) <= half.z) return false;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return false;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                tMax = Math.Min(tMax, t2);
            }
            if (tMin > tMax || tMin < 0) return false;
            tEnter = tMin;
            float[] n = new float[3];
            n[axis] = ds[axis] > 0 ? -1 : 1;
            normal = new Vector3(n[0], n[1], n[2]);
            return true;
        }
    }

    public enum ForceMode { Force, Impulse }

    /// <summary>Falls with gravity and moves by its velocity unless kinematic.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // No mass is kept, so forces act as on a body of mass 1, while Unity divides by the
            // rigidbody's mass.
            velocity += force * (mode == ForceMode.Impulse ? 1f : Time.deltaTime);
        }

        public void AddRelativeTorque(Vector3 torque) { angularVelocity += transform.rotation * torque * Time.deltaTime; }

        /// <summary>
        /// No collider stops the body and angularVelocity never turns it, while Unity resolves both
        /// in its physics step.
        /// </summary>
        internal override void EngineUpdate()
        {
            if (isKinematic) return;
            if (useGravity) velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
            transform.position = transform.position + velocity * Time.deltaTime;
        }
    }
}

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    /// <summary>Moves its object straight toward the destination at speed, turning to face its way,
    /// and stops within stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;
        bool hasPath, stopped;

        public Vector3 velocity { get; private set; }
        public Vector3 desiredVelocity { get { return velocity; } }
        /// <summary>
        /// This is fixed and SetDestination always succeeds, since no navigation mesh is consulted.
        /// Unity can report partial or invalid paths.
        /// </summary>
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }

        public Vector3 destination { get { return hasPath ? target : transform.position; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 position)
        {
            target = position;
            hasPath = true;
            return true;
        }

        public void Stop() { stopped = true; velocity = Vector3.zero; }
        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }

        internal override void EngineUpdate()
        {
            velocity = Vector3.zero;
            if (!hasPath || stopped) return;
            Vector3 way = target - transform.position;
            float left = way.magnitude - stoppingDistance;
            if (left <= 0f || Time.deltaTime <= 0f) return;
            Vector3 dir = way.normalized;
            transform.position = transform.position + dir * Math.Min(speed * Time.deltaTime, left);
            velocity = dir * speed;
            Vector3 flat = new Vector3(dir.x, 0, dir.z);
            if (flat != Vector3.zero) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
