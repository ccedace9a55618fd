// Stand-in for the Unity engine: box colliders, raycasts, layers, rigid bodies and collision events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Distance along the ray to the box, or -1; the ray is taken into the box's space.</summary>
        internal float Intersect(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i] + 1e-6f) return -1;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (tMax < tMin || tMax < 0) return -1;
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity's
            // raycasts do not detect colliders that contain the ray origin.
            return Math.Max(tMin, 0);
        }

        internal void Bounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                var corner = center + new Vector3((i & 1) == 0 ? -size.x / 2 : size.x / 2,
                    (i & 2) == 0 ? -size.y / 2 : size.y / 2, (i & 4) == 0 ? -size.z / 2 : size.z / 2);
                var w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        /// <summary>
        /// Only these three built-in names are set, so NameToLayer gives -1 for TransparentFX and
        /// Water, which Unity places at layers 1 and 4.
        /// </summary>
        static LayerMask() { names[0] = "Default"; names[2] = "Ignore Raycast"; names[5] = "UI"; }

        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layerNames)
            => layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
        /// <summary>Host: names a user layer, as the project's settings do.</summary>
        public static void SetLayerName(int layer, string name) => names[layer] = name;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<BoxCollider> Colliders()
            => Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
            => Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
            => Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);

        /// <summary>The nearest collider on the mask within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = float.PositiveInfinity;
            foreach (var box in Colliders())
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0) continue;
                float t = box.Intersect(ray);
                if (t < 0 || t > maxDistance || t >= best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = box, distance = t, point = ray.GetPoint(t) };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Moves the bodies by their velocity, gravity and drag, then sends OnCollisionEnter
        /// for each new contact between a body's collider and another collider.</summary>
        internal static void Step(float dt)
        {
            foreach (var rb in Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.velocity *= 1f / (1f + rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
            }
            var all = Colliders().ToList();
            var listening = all.Where(c => Listens(c.gameObject) || c.attachedRigidbody != null && Listens(c.attachedRigidbody.gameObject)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in listening)
            {
                a.Bounds(out var amin, out var amax);
                foreach (var b in all)
                {
                    if (a == b || a.attachedRigidbody == null && b.attachedRigidbody == null || a.attachedRigidbody == b.attachedRigidbody) continue;
                    b.Bounds(out var bmin, out var bmax);
                    // Contacts come from the overlap of axis-aligned world bounds, so a rotated
                    // box counts as its enclosing box, and nothing stops the bodies or pushes them
                    // apart as Unity's physics would.
                    if (amax.x < bmin.x || bmax.x < amin.x || amax.y < bmin.y || bmax.y < amin.y || amax.z < bmin.z || bmax.z < amin.z) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    GameObject target = a.attachedRigidbody != null ? a.attachedRigidbody.gameObject : a.gameObject;
                    // Only OnCollisionEnter is sent here, whereas Unity also sends OnCollisionStay
                    // and OnCollisionExit.
                    Host.SendMessage(target, "OnCollisionEnter", new Collision { collider = b });
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Listens(GameObject g)
            => g.components.Any(c => c is MonoBehaviour && c.GetType().GetMethod("OnCollisionEnter",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null);
    }
}
