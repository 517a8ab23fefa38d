// Stand-in for the engine's physics (UnityEngine): box colliders as world-aligned boxes, rigidbodies
// moved by their velocity, raycasts, and trigger and collision messages. There is no collision
// response: objects move only by code and velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] bool enabledField = true;
        public bool enabled { get => enabledField; set => enabledField = value; }
        public bool isTrigger;
        public abstract Bounds bounds { get; }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool live => enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The world box from the position and scale; rotation is ignored.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 world = Vector3.Scale(size, s);
                return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(world.x), Math.Abs(world.y), Math.Abs(world.z)));
            }
        }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        bool sleeping;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>A body at rest falls asleep at the next step; WakeUp or a velocity wakes it.</summary>
        public bool IsSleeping() => sleeping;
        public void WakeUp() => sleeping = false;

        internal void Step(float dt)
        {
            // Sleeps as soon as a step starts with zero velocity; Unity waits until energy stays
            // below a threshold for a while.
            sleeping = velocity == Vector3.zero;
            // Only velocity moves the body here: no gravity, drag or mass, while Unity pulls a
            // body with gravity on by default.
            Vector3 move = velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0;
            transform.position += move;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        /// <summary>The hit body's transform, else the collider's.</summary>
        public Transform transform => collider == null ? null : (collider.attachedRigidbody?.transform ?? collider.transform);
    }

    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static Dictionary<(Collider, Collider), bool> contacts;
        static Collider[] cached;
        static int cachedVersion = -1;

        /// <summary>The colliders on active objects, gathered again only when objects change.</summary>
        static IEnumerable<Collider> LiveColliders()
        {
            if (cachedVersion != Engine.version || cached == null)
            {
                cached = Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).ToArray();
                cachedVersion = Engine.version;
            }
            return cached.Where(c => c.enabled && !c.destroyed);
        }

        /// <summary>
        /// Uses every layer (-1); Unity's default mask leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, -1);

        /// <summary>The nearest collider the ray enters within maxDistance; a box holding the origin is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = Enter(ray, c.bounds);
                if (t > 0f && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Where the ray enters the box, or -1 if it misses or starts inside it.</summary>
        static float Enter(Ray ray, Bounds b)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near > 0f ? near : -1f;
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;

        /// <summary>One fixed step: move the bodies, then send Enter, Stay and Exit for the pairs that touch.</summary>
        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
                rb.Step(Time.fixedDeltaTime);

            Collider[] all = LiveColliders().ToArray();
            var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
            var boxes = all.ToDictionary(c => c, c => c.bounds);
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = bodies[a], rb = bodies[b];
                    if (ra == null && rb == null || ra == rb) continue;
                    if (Overlap(boxes[a], boxes[b])) now[(a, b)] = a.isTrigger || b.isTrigger;
                }

            foreach (var pair in now)
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value, contacts.ContainsKey(pair.Key) ? "Stay" : "Enter");
            foreach (var pair in contacts.Where(p => !now.ContainsKey(p.Key)).ToArray())
                if (pair.Key.Item1.live && pair.Key.Item2.live) Send(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
            contacts = now;
        }

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            Deliver(a, b, trigger, phase);
            Deliver(b, a, trigger, phase);
        }

        /// <summary>To the collider's object and to its body's object.</summary>
        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (!self.live) return;
            object message = trigger
                ? other
                : new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other, point = other.bounds.center } } };
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase;
            GameObject body = self.attachedRigidbody?.gameObject;
            foreach (GameObject target in body != null && body != self.gameObject ? new[] { self.gameObject, body } : new[] { self.gameObject })
                foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>()) Engine.Call(mb, method, message);
        }
    }
}
