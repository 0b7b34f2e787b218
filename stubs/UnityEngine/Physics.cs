// A stand-in for the Unity engine: box-only physics (colliders, character controllers, rigid
// bodies, triggers, collisions, ray and sphere checks), cameras and lights, with only the members
// that src/ and play/ call. It is not Unity; see README.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        VelocityChange,
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool IsLive => enabled && gameObject.activeInHierarchy;

        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.zero;

        /// <summary>
        /// Only the centre turns with the object: the box keeps its size along the world axes,
        /// while Unity's collider rotates and scales with its transform.
        /// </summary>
        internal Vector3 Min => transform.position + transform.rotation * Center - Size * 0.5f;
        internal Vector3 Max => transform.position + transform.rotation * Center + Size * 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;

        /// <summary>
        /// The capsule of Unity's controller is a box here, radius * 2 wide and deep, and with
        /// Center left at zero it always sits on the transform's position.
        /// </summary>
        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);

        /// <summary>
        /// Unity's Move slides over steps and slopes and returns CollisionFlags; this one only
        /// sweeps the box and returns nothing, and its hits send OnCollisionEnter, which Unity's
        /// controller does not send.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Physics.Sweep(this, motion);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        internal Vector3 Force;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// Bodies have no mass: a Force is added whole and later scaled by the step's time, as
        /// Unity does only for mass 1, and Unity's Acceleration and Impulse modes are absent.
        /// </summary>
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            var force = new Vector3(x, y, z);
            if (mode == ForceMode.VelocityChange)
            {
                velocity += force;
            }
            else
            {
                Force += force;
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Camera : Behaviour
    {
        /// <summary>Only the centre of the view, (0.5, 0.5), is used: the ray runs along forward.</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.forward);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public static class Physics
    {
        const float Tolerance = 0.01f;
        static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();

        public static void SyncTransforms()
        {
            // The stand-in reads transforms directly: nothing to pass on.
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (var collider in Loop.Colliders)
            {
                // Triggers are never hit here, while Unity's default query hits them unless
                // queriesHitTriggers is off.
                if (collider.IsLive && !collider.isTrigger && (layerMask & (1 << collider.gameObject.layer)) != 0)
                {
                    Vector3 min = collider.Min, max = collider.Max;
                    float distance = 0;
                    for (int axis = 0; axis < 3; axis++)
                    {
                        var outside = Math.Max(min[axis] - position[axis], position[axis] - max[axis]);
                        distance += outside > 0 ? outside * outside : 0;
                    }
                    if (distance <= radius * radius)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            var nearest = float.MaxValue;
            foreach (var collider in Loop.Colliders)
            {
                // Triggers are skipped and no layer is left out, whereas Unity's default Raycast
                // hits triggers and skips the Ignore Raycast layer.
                if (!collider.IsLive || collider.isTrigger)
                {
                    continue;
                }
                Vector3 min = collider.Min, max = collider.Max;
                float enter = 0, exit = float.MaxValue;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    if (Math.Abs(ray.direction[axis]) < 1e-6f)
                    {
                        if (ray.origin[axis] < min[axis] || ray.origin[axis] > max[axis])
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    var a = (min[axis] - ray.origin[axis]) / ray.direction[axis];
                    var b = (max[axis] - ray.origin[axis]) / ray.direction[axis];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                var startsInside = Overlaps(ray.origin, ray.origin, min, max, 0f);
                if (enter <= exit && !startsInside && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Moves a body axis by axis; on each axis it stops at the face of a solid box that it
        /// would newly enter, and the first touch sends OnCollisionEnter to both objects.
        /// Returns the axes on which it was stopped.
        /// </summary>
        internal static bool[] Sweep(Collider body, Vector3 motion)
        {
            var blocked = new bool[3];
            Vector3 min = body.Min, max = body.Max;
            Vector3 reachMin = min + Vector3.Min(motion, Vector3.zero), reachMax = max + Vector3.Max(motion, Vector3.zero);
            var near = new List<(Collider Other, Vector3 Min, Vector3 Max)>();
            foreach (var other in Loop.Colliders)
            {
                if (other.gameObject != body.gameObject && !other.isTrigger && other.IsLive)
                {
                    Vector3 otherMin = other.Min, otherMax = other.Max;
                    if (Overlaps(reachMin, reachMax, otherMin, otherMax, 0))
                    {
                        near.Add((other, otherMin, otherMax));
                    }
                }
            }
            var hits = new List<Collider>();
            for (int axis = 0; axis < 3; axis++)
            {
                var step = motion[axis];
                foreach (var (other, otherMin, otherMax) in near)
                {
                    // A box that the body already goes into along this axis does not stop it.
                    var inside = min[axis] < otherMax[axis] - 2 * Tolerance && max[axis] > otherMin[axis] + 2 * Tolerance;
                    Vector3 movedMin = min, movedMax = max;
                    movedMin[axis] += step;
                    movedMax[axis] += step;
                    if (step != 0 && !inside && Overlaps(movedMin, movedMax, otherMin, otherMax, Tolerance))
                    {
                        step = step > 0 ? Math.Max(0, otherMin[axis] - max[axis]) : Math.Min(0, otherMax[axis] - min[axis]);
                        hits.Add(other);
                        blocked[axis] = true;
                    }
                }
                min[axis] += step;
                max[axis] += step;
                var position = body.transform.position;
                position[axis] += step;
                body.transform.position = position;
            }
            foreach (var other in hits)
            {
                // Only OnCollisionEnter is sent, once until Step drops the pair from Touching;
                // Unity also sends Stay and Exit and needs a Rigidbody on one side, and this stub
                // does neither.
                if (Touching.Add((body, other)))
                {
                    Loop.Send(body.gameObject, "OnCollisionEnter", new Collision { collider = other });
                    Loop.Send(other.gameObject, "OnCollisionEnter", new Collision { collider = body });
                }
            }
            return blocked;
        }

        /// <summary>Boxes overlap when they go into each other by more than the tolerance.</summary>
        static bool Overlaps(Vector3 min, Vector3 max, Vector3 otherMin, Vector3 otherMax, float tolerance)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (min[axis] >= otherMax[axis] - tolerance || max[axis] <= otherMin[axis] + tolerance)
                {
                    return false;
                }
            }
            return true;
        }

        internal static void Reset()
        {
            triggerPairs.Clear();
            Touching.Clear();
        }

        /// <summary>One physics step: rigid bodies fall and move, then the trigger messages go out.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (var body in Loop.Rigidbodies.ToArray())
            {
                if (body.isKinematic || !body.gameObject.activeInHierarchy)
                {
                    continue;
                }
                body.velocity += (body.Force + Gravity) * deltaTime;
                body.Force = Vector3.zero;
                // Only the last solid collider found is swept, where Unity moves all of a body's
                // colliders as one.
                Collider solid = null;
                foreach (var component in body.gameObject.Components)
                {
                    if (component is Collider c && c.IsLive && !c.isTrigger)
                    {
                        solid = c;
                    }
                }
                if (solid == null)
                {
                    body.position += body.velocity * deltaTime;
                    continue;
                }
                var blocked = Sweep(solid, body.velocity * deltaTime);
                for (int axis = 0; axis < 3; axis++)
                {
                    if (blocked[axis])
                    {
                        var velocity = body.velocity;
                        velocity[axis] = 0;
                        body.velocity = velocity;
                    }
                }
            }
            var live = new List<(Collider Collider, Vector3 Min, Vector3 Max, bool IsBody)>();
            foreach (var collider in Loop.Colliders)
            {
                if (collider.IsLive)
                {
                    var isBody = collider.GetComponent<Rigidbody>() != null || collider.GetComponent<CharacterController>() != null;
                    live.Add((collider, collider.Min, collider.Max, isBody));
                }
            }
            Touching.RemoveWhere(pair => !pair.Item1.IsLive || !pair.Item2.IsLive
                || !Overlaps(pair.Item1.Min, pair.Item1.Max, pair.Item2.Min, pair.Item2.Max, -2 * Tolerance));
            var current = new HashSet<(Collider, Collider)>();
            foreach (var a in live)
            {
                if (!a.IsBody)
                {
                    continue;
                }
                foreach (var b in live)
                {
                    if (b.Collider.gameObject != a.Collider.gameObject && (a.Collider.isTrigger || b.Collider.isTrigger)
                        && Overlaps(a.Min, a.Max, b.Min, b.Max, 0) && !current.Contains((b.Collider, a.Collider)))
                    {
                        current.Add((a.Collider, b.Collider));
                    }
                }
            }
            foreach (var (a, b) in triggerPairs)
            {
                if (!current.Contains((a, b)) && !current.Contains((b, a)) && a.IsLive && b.IsLive)
                {
                    Loop.Send(a.gameObject, "OnTriggerExit", b);
                    Loop.Send(b.gameObject, "OnTriggerExit", a);
                }
            }
            foreach (var (a, b) in current)
            {
                if (!triggerPairs.Contains((a, b)) && !triggerPairs.Contains((b, a)))
                {
                    Loop.Send(a.gameObject, "OnTriggerEnter", b);
                    Loop.Send(b.gameObject, "OnTriggerEnter", a);
                }
                Loop.Send(a.gameObject, "OnTriggerStay", b);
                Loop.Send(b.gameObject, "OnTriggerStay", a);
            }
            triggerPairs = current;
        }
    }
}
