// Stand-in for the Unity engine: axis-aligned boxes around their transforms' positions, scaled by
// them (rotation is ignored), the trigger pass, CharacterController.Move and Physics.Raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract Vector3 HalfSize { get; }

        /// <summary>The box around the transform's position.</summary>
        internal Box Bounds
        {
            get
            {
                Vector3 half = HalfSize;
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                return new Box(transform.position - half, transform.position + half);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 HalfSize { get { return Vector3.Scale(size, transform.lossyScale) / 2; } }
    }

    /// <summary>A box radius wide and height tall around its position.</summary>
    public class CharacterController : Collider
    {
        internal float radius = 0.5f;
        internal float height = 2f;

        internal override Vector3 HalfSize { get { return Vector3.Scale(new Vector3(radius, height / 2, radius), transform.lossyScale); } }

        /// <summary>Moves one axis at a time and stops at the first non-trigger collider in the way.</summary>
        public void Move(Vector3 motion)
        {
            // Returns nothing, unlike Unity, whose Move returns CollisionFlags. It also collides
            // as an axis-aligned box rather than as a capsule.
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            for (int axis = 0; axis < 3; axis++)
            {
                float step = motion[axis];
                if (step == 0)
                {
                    continue;
                }
                Box from = Bounds;
                foreach (Collider other in Physics.LiveColliders())
                {
                    if (other.isTrigger || other.gameObject == gameObject)
                    {
                        continue;
                    }
                    Box box = other.Bounds;
                    if (from.Swept(axis, step).Overlaps(box) && !from.Overlaps(box))
                    {
                        step = motion[axis] > 0 ? box.min[axis] - from.max[axis] : box.max[axis] - from.min[axis];
                        Vector3 normal = Vector3.zero;
                        normal[axis] = motion[axis] > 0 ? -1 : 1;
                        hits.Add(new ControllerColliderHit { normal = normal, transform = other.transform });
                    }
                }
                Vector3 position = transform.position;
                position[axis] += step;
                transform.position = position;
            }
            foreach (ControllerColliderHit hit in hits)
            {
                foreach (Component c in gameObject.components.ToArray())
                {
                    Host.Send(c, "OnControllerColliderHit", hit);
                }
            }
        }
    }

    public class ControllerColliderHit
    {
        public Vector3 normal { get; internal set; }
        public Transform transform { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) { return Array.IndexOf(Host.Layers, layerName); }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { _touching.Clear(); }

        internal static List<Collider> LiveColliders()
        {
            List<Collider> live = new List<Collider>();
            foreach (GameObject go in Host.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is Collider)
                        {
                            live.Add((Collider)c);
                        }
                    }
                }
            }
            return live;
        }

        /// <summary>The nearest collider on a layer of the mask that the ray enters.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                float distance;
                if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Bounds.Enter(origin, direction.normalized, out distance) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = c;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// OnTriggerEnter and OnTriggerExit go to the scripts of both objects where two live
        /// colliders, one of them a trigger, begin or stop overlapping.
        /// </summary>
        internal static void TriggerPass()
        {
            List<Collider> live = LiveColliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    // No Rigidbody is needed here, unlike Unity, where trigger messages need a
                    // Rigidbody or a CharacterController on at least one of the two objects.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Bounds.Overlaps(b.Bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = _touching;
            _touching = now;
            // OnTriggerStay is never sent here, unlike Unity, which sends it each physics step
            // while the two still overlap.
            foreach ((Collider a, Collider b) in now)
            {
                if (!before.Contains((a, b)))
                {
                    Tell(a, b, "OnTriggerEnter");
                }
            }
            foreach ((Collider a, Collider b) in before)
            {
                if (!now.Contains((a, b)))
                {
                    Tell(a, b, "OnTriggerExit");
                }
            }
        }

        static void Tell(Collider a, Collider b, string message)
        {
            Send(a, b, message);
            Send(b, a, message);
        }

        static void Send(Collider to, Collider other, string message)
        {
            if (!to.destroyed && !other.destroyed && to.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
            {
                foreach (Component c in to.gameObject.components.ToArray())
                {
                    Host.Send(c, message, other);
                }
            }
        }
    }

    internal struct Box
    {
        // Overlaps of less than this don't count, so a box stopped against another stays out of it.
        const float Skin = 1e-4f;

        public Vector3 min;
        public Vector3 max;

        public Box(Vector3 min, Vector3 max)
        {
            this.min = min;
            this.max = max;
        }

        /// <summary>All that the box passes over in a step along the axis.</summary>
        public Box Swept(int axis, float step)
        {
            Box swept = this;
            if (step > 0)
            {
                swept.max[axis] += step;
            }
            else
            {
                swept.min[axis] += step;
            }
            return swept;
        }

        public bool Overlaps(Box other)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (min[axis] >= other.max[axis] - Skin || other.min[axis] >= max[axis] - Skin)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The distance at which a ray from outside enters the box.</summary>
        public bool Enter(Vector3 origin, Vector3 direction, out float distance)
        {
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1e-9f)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[axis] - origin[axis]) / direction[axis];
                float t2 = (max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0;
        }
    }
}
