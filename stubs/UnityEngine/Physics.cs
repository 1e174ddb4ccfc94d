// Stand-in for UnityEngine's 3D physics: colliders with world bounds, rigidbodies moved by their
// velocity once a frame (gravity, forces, fixed joints, stopped by the bounds of solid colliders),
// ray and sphere queries over the enabled colliders with layer masks, layer names, and PhysicsEvents
// through which the host and the tests deliver trigger and collision messages as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null };

        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        // The project's layer table is not here: a user layer name takes the next free slot (8..31)
        // the first time it is asked for and keeps it for the rest of the process.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (names)
            {
                int i = Array.IndexOf(names, layerName);
                if (i >= 0) return i;
                for (i = 8; i < names.Length; i++)
                    if (names[i] == null) { names[i] = layerName; return i; }
                return -1;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Collider : Component
    {
        private bool colliderEnabled = true;

        public bool enabled { get => colliderEnabled; set => colliderEnabled = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody>(true) : null;
        // A collider without a shape of its own is a point at its transform.
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal bool Live => !isDestroyed && colliderEnabled && gameObject != null && gameObject.InScene && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    Vector3 p = transform.TransformPoint(center + Vector3.Scale(size, corner));
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = Mathf.Abs(radius) * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    public class Rigidbody : Component
    {
        private Vector3 pendingVelocity;

        public Vector3 velocity { get; set; }
        /// <summary>
        /// Stored but never applied, since Step turns no body. As a result angularVelocity and the
        /// rotation constraints have no effect, unlike in Unity, where bodies rotate by it.
        /// </summary>
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public float mass { get; set; } = 1f;
        public RigidbodyInterpolation interpolation { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        internal override void Attach(GameObject go)
        {
            base.Attach(go);
            Physics.Hook();
        }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        // Forces act over one physics step and take effect at the next step, as in the engine.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: pendingVelocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: pendingVelocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: pendingVelocity += force / mass; break;
                default: pendingVelocity += force; break;
            }
        }

        /// <summary>
        /// Both set the transform at once. Unity carries out MovePosition and MoveRotation during
        /// the next physics step instead.
        /// </summary>
        public void MovePosition(Vector3 target) => transform.position = target;
        public void MoveRotation(Quaternion target) => transform.rotation = target;

        internal void Step(float dt)
        {
            if (isKinematic) { pendingVelocity = Vector3.zero; return; }
            Joint joint = GetComponent<Joint>();
            if (joint != null) { joint.Hold(this); return; }
            Vector3 v = velocity + pendingVelocity + (useGravity ? Physics.gravity * dt : Vector3.zero);
            pendingVelocity = Vector3.zero;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            Vector3 delta = v * dt;
            if (detectCollisions && delta != Vector3.zero) delta = Physics.Sweep(this, delta, ref v);
            velocity = v;
            if (delta != Vector3.zero) transform.position += delta;
        }
    }

    // A joint holds its body at the pose it had, when first simulated, relative to connectedBody (the world when none).
    [RequireComponent(typeof(Rigidbody))]
    public class Joint : Component
    {
        private Rigidbody connected;
        private bool anchored;
        private Vector3 anchorPosition;
        private Quaternion anchorRotation;

        public Rigidbody connectedBody { get => connected; set { connected = value; anchored = false; } }

        /// <summary>
        /// The body is put back exactly at its anchored pose every step and takes the connected
        /// body's velocity. So the joint never stretches and ignores gravity and this body's own
        /// velocity, unlike Unity's solved joints.
        /// </summary>
        internal void Hold(Rigidbody body)
        {
            Transform other = connected != null ? connected.transform : null;
            Quaternion baseRotation = other != null ? other.rotation : Quaternion.identity;
            Vector3 basePosition = other != null ? other.position : Vector3.zero;
            if (!anchored)
            {
                anchored = true;
                anchorPosition = Quaternion.Inverse(baseRotation) * (body.transform.position - basePosition);
                anchorRotation = Quaternion.Inverse(baseRotation) * body.transform.rotation;
            }
            body.transform.SetPositionAndRotation(basePosition + baseRotation * anchorPosition, baseRotation * anchorRotation);
            body.velocity = connected != null ? connected.velocity : Vector3.zero;
        }
    }

    public class FixedJoint : Joint { }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;
    }

    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            this.point = point;
            this.normal = normal;
            this.thisCollider = thisCollider;
            this.otherCollider = otherCollider;
        }
        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Collider thisCollider { get; }
        public Collider otherCollider { get; }
        /// <summary>
        /// Always 0 here. Unity reports the distance between the shapes at the contact, which is
        /// negative when they overlap.
        /// </summary>
        public float separation => 0f;
    }

    // What one side of a contact is told about the other side.
    public class Collision
    {
        private readonly ContactPoint[] contactPoints;

        /// <summary>
        /// Gives exactly one contact: the centre of the overlap of the two world bounds, or, when
        /// they don't overlap, the point on the other's bounds nearest this one's centre. Unity
        /// computes contacts from the real shapes and can give several.
        /// </summary>
        internal Collision(Collider self, Collider other)
        {
            collider = other;
            Bounds a = self.bounds, b = other.bounds;
            Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
            Vector3 point = lo.x <= hi.x && lo.y <= hi.y && lo.z <= hi.z ? (lo + hi) * 0.5f : Physics.ClosestPoint(b, a.center);
            Vector3 normal = (a.center - point).normalized;
            contactPoints = new[] { new ContactPoint(point, normal == Vector3.zero ? Vector3.up : normal, self, other) };
        }

        public Collider collider { get; }
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider.transform;
        public ContactPoint[] contacts => (ContactPoint[])contactPoints.Clone();
        public int contactCount => contactPoints.Length;
        public ContactPoint GetContact(int index) => contactPoints[index];
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;
        private const float Skin = 1E-04f;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(ray, out _, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, queryTriggerInteraction);

        // Every collider whose world bounds the ray meets within maxDistance, nearest first. A ray that
        // starts inside a collider does not hit it.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // Each collider is hit at its world-aligned bounding box, not its shape. So a sphere
            // or a rotated box can be hit earlier, and in places where Unity would report no hit.
            var hits = new List<RaycastHit>();
            if (ray.direction == Vector3.zero) return hits.ToArray();
            foreach (Collider c in Query(layerMask, queryTriggerInteraction))
            {
                Bounds b = c.bounds;
                if (Slab(ray.origin, ray.direction, b.min, b.max, out float enter, out Vector3 normal) && enter >= 0f && enter <= maxDistance)
                    hits.Add(new RaycastHit { point = ray.GetPoint(enter), normal = normal, distance = enter, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            RaycastAll(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction);

        /// <summary>
        /// Measures the distance from position to each collider's bounding box rather than its
        /// shape. So a collider whose box lies within radius counts even when its shape does not,
        /// which Unity would not report.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Query(layerMask, queryTriggerInteraction).Where(c => (ClosestPoint(c.bounds, position) - position).sqrMagnitude <= radius * radius).ToArray();
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0;

        internal static IEnumerable<Collider> Colliders()
        {
            foreach (GameObject go in EngineLoop.SceneObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is Collider collider && collider.Live) yield return collider;
        }

        private static IEnumerable<Collider> Query(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger));
        }

        internal static Vector3 ClosestPoint(Bounds b, Vector3 p) => Vector3.Min(Vector3.Max(p, b.min), b.max);

        // Slab test of the line origin + dir * t against a box: the entry t (negative when the origin is
        // inside) and the face normal there.
        internal static bool Slab(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float enter, out Vector3 normal)
        {
            enter = float.NegativeInfinity;
            normal = Vector3.zero;
            float exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(dir[i]) < 1E-09f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > enter)
                {
                    enter = t1;
                    normal = Vector3.zero;
                    normal[i] = dir[i] > 0f ? -1f : 1f;
                }
                exit = Mathf.Min(exit, t2);
            }
            return enter <= exit && exit >= 0f;
        }

        // Moves the bounds of the body's solid colliders along delta until they meet another solid
        // collider's bounds, then slides along it; the velocity into the surface is dropped.
        internal static Vector3 Sweep(Rigidbody body, Vector3 delta, ref Vector3 velocity)
        {
            // Unlike Unity's solver, the body that is hit is never pushed, sliding along a surface
            // has no friction, and no collision message is sent; those messages come only through
            // PhysicsEvents.
            Collider[] solid = Colliders().Where(c => !c.isTrigger).ToArray();
            Collider[] own = solid.Where(c => c.attachedRigidbody == body).ToArray();
            if (own.Length == 0) return delta;
            Bounds box = own[0].bounds;
            foreach (Collider c in own.Skip(1))
            {
                Bounds b = c.bounds;
                Vector3 min = Vector3.Min(box.min, b.min), max = Vector3.Max(box.max, b.max);
                box = new Bounds((min + max) * 0.5f, max - min);
            }
            Bounds[] others = solid.Where(c => c.attachedRigidbody != body && (c.attachedRigidbody == null || c.attachedRigidbody.detectCollisions))
                .Select(c => c.bounds).ToArray();
            Vector3 moved = Vector3.zero;
            for (int pass = 0; pass < 3; pass++)
            {
                float first = 1f;
                Vector3 normal = Vector3.zero;
                foreach (Bounds b in others)
                    if (Slab(box.center + moved, delta, b.min - box.extents, b.max + box.extents, out float enter, out Vector3 n) && enter >= 0f && enter < first)
                    {
                        first = enter;
                        normal = n;
                    }
                moved += delta * first;
                if (normal == Vector3.zero) break;
                moved += normal * Skin;
                delta = Vector3.ProjectOnPlane(delta * (1f - first), normal);
                float into = Vector3.Dot(velocity, normal);
                if (into < 0f) velocity -= normal * into;
                if (delta.sqrMagnitude < 1E-12f) break;
            }
            return moved;
        }

        private static bool hooked;
        static Physics() { EngineLoop.ResetHook += () => hooked = false; }

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            EngineLoop.FrameHook += Simulate;
        }

        /// <summary>
        /// Runs once per rendered frame with the frame's scaled delta, not in fixed steps of
        /// Time.fixedDeltaTime as in Unity. So AddForce sizes its change for fixedDeltaTime while
        /// the motion follows the frame delta.
        /// </summary>
        private static void Simulate(float deltaTime, float unscaledDeltaTime)
        {
            if (deltaTime <= 0f) return;
            foreach (GameObject go in EngineLoop.SceneObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is Rigidbody body && !body.isDestroyed) body.Step(deltaTime);
        }
    }

    // For the host and the tests: delivers the messages the engine sends when two colliders start or stop
    // touching. Each message goes to the object holding each collider and to its attached rigidbody's
    // object when that is another one; receivers are optional.
    public static partial class PhysicsEvents
    {
        public static void Enter(Collider trigger, Collider other)
        {
            if (!Touching(trigger, other)) return;
            Send(trigger.gameObject, trigger.attachedRigidbody?.gameObject, "OnTriggerEnter", other);
            Send(other.gameObject, other.attachedRigidbody?.gameObject, "OnTriggerEnter", trigger);
        }

        public static void Exit(Collider trigger, Collider other)
        {
            Check(trigger, other);
            Send(trigger.gameObject, trigger.attachedRigidbody?.gameObject, "OnTriggerExit", other);
            Send(other.gameObject, other.attachedRigidbody?.gameObject, "OnTriggerExit", trigger);
        }

        public static void Collide(Collider a, Collider b)
        {
            if (!Touching(a, b)) return;
            Send(a.gameObject, a.attachedRigidbody?.gameObject, "OnCollisionEnter", new Collision(a, b));
            Send(b.gameObject, b.attachedRigidbody?.gameObject, "OnCollisionEnter", new Collision(b, a));
        }

        public static void CollideExit(Collider a, Collider b)
        {
            Check(a, b);
            Send(a.gameObject, a.attachedRigidbody?.gameObject, "OnCollisionExit", new Collision(a, b));
            Send(b.gameObject, b.attachedRigidbody?.gameObject, "OnCollisionExit", new Collision(b, a));
        }

        private static void Check(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) throw new ArgumentNullException(ReferenceEquals(a, null) ? "a" : "b");
        }

        // The engine reports contacts only between enabled colliders on active objects.
        private static bool Touching(Collider a, Collider b)
        {
            Check(a, b);
            return a.Live && b.Live;
        }

        private static void Send(GameObject holder, GameObject body, string message, object value)
        {
            foreach (GameObject go in new[] { holder, body }.Distinct())
                if (go != null && go.InScene && go.activeInHierarchy) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
