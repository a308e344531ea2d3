// Unity engine stand-in (not Unity): plain physics. Bodies move on their own in world space (gravity, drag,
// gathered forces); colliders are world axis-aligned boxes (rotation ignored; a MeshCollider is a unit cube
// under the object's scale). Joints are data, but for a SpringJoint, which pulls its connected body towards
// the joint's anchor once they are further apart than maxDistance. A body that touches a solid collider
// rests there: the ground holds it against gravity and steady forces (ForceMode.Force) unless together
// they lift it, while other pushes still move it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;
        [NonSerialized] internal Vector3 steadyPush, otherPush;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: steadyPush += force / mass; break;
                case ForceMode.Acceleration: otherPush += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: otherPush += force / mass; break;
                default: otherPush += force; break;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);

        /// <summary>
        /// The mode is ignored: every torque becomes an angular velocity change of torque / mass ×
        /// fixedDeltaTime, unlike Unity, which divides by the inertia tensor and honours each
        /// ForceMode.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += torque / mass * Time.fixedDeltaTime;

        /// <summary>Pushes away from the point, less with distance inside the radius; the upward modifier lifts.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (explosionRadius > 0 && distance > explosionRadius) return;
            float share = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
            Vector3 away = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(away * explosionForce * share, mode);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }

        protected virtual Vector3 LocalCentre => Vector3.zero;
        protected virtual Vector3 LocalSize => Vector3.one;

        internal (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(LocalCentre, s);
                Vector3 e = Vector3.Scale(LocalSize, s) * 0.5f;
                e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
                return (c - e, c + e);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        protected override Vector3 LocalCentre => center;
        protected override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        protected override Vector3 LocalCentre => center;
        protected override Vector3 LocalSize => Vector3.one * radius * 2;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        protected override Vector3 LocalCentre => center;
        protected override Vector3 LocalSize
        {
            get
            {
                var size = Vector3.one * radius * 2;
                size[direction] = Math.Max(height, radius * 2);
                return size;
            }
        }
    }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public float breakForce = float.PositiveInfinity;
    }

    public class SpringJoint : Joint
    {
        public float spring = 2f;
        public float damper = 0.2f;
        public float minDistance;
        public float maxDistance;

        /// <summary>Spring and damper force on the connected body, outside the band from minDistance to maxDistance.</summary>
        internal void Pull()
        {
            // Only the connected body is pushed; the joint's own body gets no opposite force, and
            // a joint with no connected body does nothing, whereas Unity's spring acts on both
            // bodies or ties the joint to a point in world space.
            var body = connectedBody;
            if (!body || body.isKinematic) return;
            Vector3 gap = transform.TransformPoint(anchor) - body.transform.position;
            float length = gap.magnitude;
            if (length < 1e-5f) return;
            float stretch = length > maxDistance ? length - maxDistance : length < minDistance ? length - minDistance : 0;
            if (stretch == 0) return;
            Vector3 along = gap / length;
            body.AddForce(along * (spring * stretch - damper * Vector3.Dot(body.velocity, along)));
        }
    }

    public class HingeJoint : Joint { }
    public class ConfigurableJoint : Joint { }
    public class CharacterJoint : Joint { }
    public class FixedJoint : Joint { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform;
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
        public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contactPairs = new HashSet<(Collider, Collider)>();

        static GameObject[] LiveObjects() => Scene.objects.Where(o => o.inScene && o.activeInHierarchy).ToArray();

        static Collider[] Live(GameObject[] objects) =>
            objects.SelectMany(o => o.components).OfType<Collider>().Where(c => !c.destroyed && c.enabled).ToArray();

        static Collider[] Live() => Live(LiveObjects());

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;

        static bool Apart(Collider a, Collider b) => a.transform.root != b.transform.root;

        static int Depth(Transform t) => t.parent == null ? 0 : 1 + Depth(t.parent);

        static bool Dynamic(Rigidbody r) => r && !r.isKinematic;

        /// <summary>One physics step: bodies move, then trigger and collision messages go out.</summary>
        internal static void Step(float dt)
        {
            var objects = LiveObjects();
            var colliders = Live(objects);
            var components = objects.SelectMany(o => o.components).Where(c => !c.destroyed).ToArray();
            var bodies = components.OfType<Rigidbody>().OrderBy(r => Depth(r.transform)).ToArray();
            var start = bodies.ToDictionary(r => r, r => r.transform.position);
            foreach (var joint in components.OfType<SpringJoint>()) joint.Pull();
            // Which bodies rest on something is decided before any of them moves.
            var box = colliders.Select(c => c.Bounds).ToArray();
            var resting = new HashSet<Rigidbody>();
            for (int i = 0; i < colliders.Length; i++)
            {
                var r = colliders[i].attachedRigidbody;
                if (colliders[i].isTrigger || !Dynamic(r) || resting.Contains(r)) continue;
                for (int j = 0; j < colliders.Length; j++)
                    if (!colliders[j].isTrigger && Overlap(box[i], box[j]) && Apart(colliders[i], colliders[j])) resting.Add(r);
            }
            foreach (var r in bodies)
            {
                Vector3 steady = r.steadyPush, other = r.otherPush;
                r.steadyPush = r.otherPush = Vector3.zero;
                if (r.isKinematic) continue;
                Vector3 pull = steady + (r.useGravity ? gravity : Vector3.zero);
                if (resting.Contains(r) && pull.y <= 0) r.velocity = other;
                else r.velocity = (r.velocity + pull * dt + other) * Math.Max(0, 1 - r.drag * dt);
                r.transform.position = start[r] + r.velocity * dt;
            }
            Contacts(colliders);
        }

        static void Contacts(Collider[] colliders)
        {
            var box = colliders.Select(c => c.Bounds).ToArray();
            var body = colliders.Select(c => c.attachedRigidbody).ToArray();
            var triggers = new HashSet<(Collider, Collider)>();
            var contacts = new HashSet<(Collider, Collider)>();
            var touched = new HashSet<Rigidbody>();
            var messages = new List<Action>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = body[i], rb = body[j];
                    if ((ra is null && rb is null) || !Overlap(box[i], box[j]) || !Apart(a, b)) continue;
                    var pair = (a, b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        triggers.Add(pair);
                        // Triggers get only OnTriggerEnter and OnTriggerExit in this stub; Unity
                        // also sends OnTriggerStay on every physics step while the pair keeps
                        // overlapping.
                        if (!triggerPairs.Contains(pair))
                            messages.Add(() => { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); });
                        continue;
                    }
                    if (!Dynamic(ra) && !Dynamic(rb)) continue;
                    contacts.Add(pair);
                    if (Dynamic(ra)) touched.Add(ra);
                    if (Dynamic(rb)) touched.Add(rb);
                    Vector3 va = ra ? ra.velocity : Vector3.zero, vb = rb ? rb.velocity : Vector3.zero;
                    // A new contact sends OnCollisionEnter only when the relative speed exceeds
                    // 1e-3, and no OnCollisionStay or OnCollisionExit is ever sent, unlike Unity,
                    // which sends Enter on any new contact and Stay and Exit afterwards.
                    if (!contactPairs.Contains(pair) && (va - vb).magnitude > 1e-3f)
                        messages.Add(() =>
                        {
                            Send(a, "OnCollisionEnter", Hit(b, a, va - vb));
                            Send(b, "OnCollisionEnter", Hit(a, b, vb - va));
                        });
                }
            foreach (var pair in triggerPairs.Where(p => !triggers.Contains(p)).ToArray())
            {
                var (a, b) = pair;
                if (a && b) messages.Add(() => { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); });
            }
            triggerPairs = triggers;
            contactPairs = contacts;
            // The messages see the impact speed; then the bodies stop where they touch.
            foreach (var m in messages) m();
            foreach (var r in touched) r.velocity = Vector3.zero;
        }

        static Collision Hit(Collider other, Collider self, Vector3 relative)
        {
            Vector3 point = Closest(other.Bounds, self.transform.position);
            return new Collision
            {
                gameObject = other.gameObject, transform = other.transform, collider = other,
                relativeVelocity = relative, contacts = new[] { new ContactPoint { point = point } },
            };
        }

        static void Send(Collider to, string message, object value)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (var c in to.gameObject.components.ToArray())
                if (c is Behaviour b && !b.destroyed) Messages.Call(b, message, value, true);
        }

        internal static void Reset()
        {
            triggerPairs.Clear();
            contactPairs.Clear();
            gravity = new Vector3(0, -9.81f, 0);
        }

        /// <summary>
        /// A layer mask of -1 hits every layer, including Ignore Raycast, which Unity's overload
        /// without a mask skips through its default raycast layers.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, -1);

        /// <summary>The nearest collider on a layer in the mask whose bounds the ray enters; a ray that starts inside one misses it.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Bounds;
                float near = 0, far = float.MaxValue;
                bool inside = true, miss = false;
                for (int k = 0; k < 3 && !miss; k++)
                {
                    float o = ray.origin[k], d = ray.direction[k];
                    if (o < min[k] || o > max[k]) inside = false;
                    if (Math.Abs(d) < 1e-8f) { miss = o < min[k] || o > max[k]; continue; }
                    float t1 = (min[k] - o) / d, t2 = (max[k] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss || inside || near > maxDistance || near >= best) continue;
                best = near;
                hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Live().Where(c => (Closest(c.Bounds, position) - position).magnitude <= radius).ToArray();

        /// <summary>The point of the box nearest to p.</summary>
        static Vector3 Closest((Vector3 min, Vector3 max) box, Vector3 p) =>
            new Vector3(Mathf.Clamp(p.x, box.min.x, box.max.x), Mathf.Clamp(p.y, box.min.y, box.max.y), Mathf.Clamp(p.z, box.min.z, box.max.z));
    }
}
