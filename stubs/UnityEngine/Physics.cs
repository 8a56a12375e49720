// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies, raycasts, and 3D and 2D trigger and collision enters
// (plain state; rays and contacts only test collider boxes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// Rotation is ignored, so a rotated box keeps its unrotated size, whereas Unity's bounds
        /// grow to enclose the rotated box.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), BoxCollider.Abs(Vector3.Scale(size, transform.lossyScale)));
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float diameter = 2f * radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
                return new Bounds(transform.TransformPoint(offset), new Vector3(diameter, diameter, 0f));
            }
        }
    }

    // What a 2D contact reports: the other collider.
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public class Joint2D : Behaviour { }

    public class AnchoredJoint2D : Joint2D { }

    public sealed class HingeJoint2D : AnchoredJoint2D { }

    public sealed class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();
        public Rigidbody() => all.Add(this);

        public Vector3 velocity { get; set; }
        /// <summary>
        /// Sets the position at once; Unity applies MovePosition during the next physics update.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        /// <summary>
        /// Always acts as ForceMode.Force with unit mass, so velocity grows by force *
        /// fixedDeltaTime; Unity divides by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    // Unit mass: an impulse changes the velocity by the force, a force by force * fixed step.
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        /// <summary>
        /// For example, Impulse (3, 0) adds exactly (3, 0) here; Unity divides both modes by the
        /// body's mass, which this stub takes as 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // One physics step: a collider of an object with a Rigidbody whose box starts to overlap a trigger's box sends
        // OnTriggerEnter to both objects (each gets the other collider).
        internal static void Step()
        {
            Rigidbody.all.RemoveAll(r => r.destroyed || r.gameObject == null);
            if (touching.Count == 0 && !Rigidbody.all.Exists(r => r.gameObject.activeInHierarchy)) return;
            var colliders = Scene.FindObjects(typeof(Collider)).ConvertAll(o => (Collider)o).FindAll(c => c.enabled);
            var now = new HashSet<(Collider, Collider)>();
            // Only pairs where one side is a trigger are reported, and only as OnTriggerEnter;
            // Unity also sends OnTriggerStay, OnTriggerExit and OnCollision messages for solid
            // contacts.
            foreach (Collider body in colliders.FindAll(c => c.GetComponent<Rigidbody>() != null))
                foreach (Collider other in colliders)
                    if (other != body && (other.isTrigger || body.isTrigger) && Overlap(body.bounds, other.bounds) && now.Add((body, other)) && !touching.Contains((body, other)))
                    {
                        body.gameObject.SendMessage("OnTriggerEnter", other);
                        other.gameObject.SendMessage("OnTriggerEnter", body);
                    }
            touching = now;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            for (int axis = 0; axis < 3; axis++)
                if (a.min[axis] > b.max[axis] || b.min[axis] > a.max[axis]) return false;
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        // The nearest enabled collider of an active object whose box the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Object o in Scene.FindObjects(typeof(Collider)))
            {
                var collider = (Collider)o;
                // A ray that starts inside a box hits it here at distance 0; Unity's
                // Physics.Raycast does not detect colliders that contain the ray origin.
                if (collider.enabled && Intersect(collider.bounds, ray.origin, ray.direction, out float distance) && distance <= best)
                {
                    best = distance;
                    hitInfo = new RaycastHit { collider = collider, distance = distance, point = ray.GetPoint(distance) };
                }
            }
            return hitInfo.collider != null;
        }

        // Slab test of a ray against a box; flat boxes count as thin slabs.
        internal static bool Intersect(Bounds box, Vector3 origin, Vector3 direction, out float distance)
        {
            float near = 0f, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float lo = box.min[axis], hi = box.max[axis], o = origin[axis], d = direction[axis];
                if (Math.Abs(d) < 1e-8f)
                {
                    if (o < lo || o > hi) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics2D
    {
        static readonly System.Collections.Generic.HashSet<(Collider2D, Collider2D)> touching = new System.Collections.Generic.HashSet<(Collider2D, Collider2D)>();

        // One step: a collider of a body (Rigidbody2D) that comes to overlap another collider in the XY plane sends
        // OnTriggerEnter2D to both objects when either is a trigger, else OnCollisionEnter2D (bodies move by their transforms).
        internal static void Step()
        {
            var colliders = Scene.FindObjects(typeof(Collider2D)).ConvertAll(o => (Collider2D)o).FindAll(c => c.enabled);
            var now = new System.Collections.Generic.HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D body in colliders)
            {
                if (body.GetComponent<Rigidbody2D>() == null) continue;
                foreach (Collider2D other in colliders)
                {
                    if (other.gameObject == body.gameObject || !Overlap(body.bounds, other.bounds)) continue;
                    now.Add((body, other));
                    if (touching.Contains((body, other)) || touching.Contains((other, body))) continue;
                    touching.Add((body, other));
                    try
                    {
                        bool trigger = body.isTrigger || other.isTrigger;
                        body.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)other : new Collision2D { collider = other });
                        if (other.GetComponent<Rigidbody2D>() == null)
                            other.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)body : new Collision2D { collider = body });
                    }
                    catch (Exception e)
                    {
                        EngineHost.Report(e);
                    }
                }
            }
            touching.RemoveWhere(pair => !now.Contains(pair));
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);

        // A zero direction picks the collider under the point; otherwise the nearest collider box along the ray in the XY plane.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = default;
            float best = distance;
            foreach (Object o in Scene.FindObjects(typeof(Collider2D)))
            {
                var collider = (Collider2D)o;
                Bounds box = collider.bounds;
                box.center = new Vector3(box.center.x, box.center.y, 0f);
                if (collider.enabled && Physics.Intersect(box, origin, direction.normalized, out float along) && along <= best)
                {
                    best = along;
                    hit = new RaycastHit2D { collider = collider, distance = along, point = origin + direction.normalized * along };
                }
            }
            return hit;
        }
    }
}
