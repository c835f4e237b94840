// Stand-in for Unity's physics (colliders as axis-aligned boxes, CharacterController, Rigidbody,
// raycasts, trigger entry), written for this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 HalfSize { get; }
        internal Vector3 Min { get { return Center - HalfSize; } }
        internal Vector3 Max { get { return Center + HalfSize; } }
        internal virtual Vector3 Center { get { return transform.position; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center { get { return transform.position + center; } }
        internal override Vector3 HalfSize { get { return size * 0.5f; } }
    }

    /// <summary>Moves by the motion given, without collision.</summary>
    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;

        internal override Vector3 HalfSize { get { return new Vector3(radius, height / 2, radius); } }
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();

        static List<Collider> Colliders()
        {
            return PlayerLoop.Active<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
        }

        /// <summary>The nearest collider within the distance and the mask, leaving out one that the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit { distance = Mathf.Infinity };
            direction = direction.normalized;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.Min, max = c.Max, normal = Vector3.zero;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(origin, axis), d = Axis(direction, axis), lo = Axis(min, axis), hi = Axis(max, axis);
                    if (Math.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi) exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        normal = Vector3.zero;
                        if (axis == 0) normal.x = -Math.Sign(d); else if (axis == 1) normal.y = -Math.Sign(d); else normal.z = -Math.Sign(d);
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter < 0 || enter > exit || enter > distance || enter >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { point = origin + direction * enter, normal = normal, distance = enter, collider = c };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        /// <summary>Moves rigidbodies by their velocity, then sends OnTriggerEnter to a trigger's object when
        /// the collider of a moving object starts to overlap it.</summary>
        internal static void Step(float dt)
        {
            // Velocity is applied with no gravity or drag, while a Unity rigidbody falls under
            // gravity by default.
            foreach (Rigidbody body in PlayerLoop.Active<Rigidbody>())
                body.transform.position += body.velocity * dt;
            List<Collider> all = Colliders();
            List<Collider> movers = all.Where(c => c.GetComponent<CharacterController>() != null || c.GetComponent<Rigidbody>() != null).ToList();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider mover in movers.Where(m => m.gameObject != trigger.gameObject))
                {
                    var pair = Tuple.Create(trigger, mover);
                    bool touching = trigger.Min.x <= mover.Max.x && mover.Min.x <= trigger.Max.x && trigger.Min.y <= mover.Max.y
                        && mover.Min.y <= trigger.Max.y && trigger.Min.z <= mover.Max.z && mover.Min.z <= trigger.Max.z;
                    // Only the trigger's object gets OnTriggerEnter, and no stay or exit message
                    // is ever sent; Unity sends OnTriggerEnter to both objects and OnTriggerExit
                    // when they part.
                    if (!touching) overlaps.Remove(pair);
                    else if (overlaps.Add(pair)) PlayerLoop.CallAll(trigger.gameObject, "OnTriggerEnter", mover);
                }
            overlaps.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
        }
    }
}
