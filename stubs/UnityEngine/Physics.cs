// Stand-in for the Unity engine's physics queries (no simulation): box colliders, wheel colliders,
// ray casts, layers and collision data. The host delivers contacts itself with SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public class Rigidbody : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        /// <summary>The other body.</summary>
        public GameObject gameObject { get; private set; }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform at = transform; at != null; at = at.parent)
                {
                    Rigidbody body = at.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// <summary>Distance along the ray to this collider, or -1 when it is missed.</summary>
        internal virtual float Intersect(Ray ray) { return -1; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            float distance = Intersect(ray);
            hitInfo = new RaycastHit { point = ray.GetPoint(distance), collider = this, distance = distance };
            return distance >= 0 && distance <= maxDistance;
        }
    }

    /// <summary>Axis-aligned in world space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>Slab test; a ray that starts inside the box does not hit it.</summary>
        internal override float Intersect(Ray ray)
        {
            Vector3 middle = transform.TransformPoint(center), scale = transform.lossyScale;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float half = Math.Abs(Get(size, axis) * Get(scale, axis)) / 2;
                float origin = Get(ray.origin, axis) - Get(middle, axis), direction = Get(ray.direction, axis);
                if (Math.Abs(direction) < 1e-9f)
                {
                    if (Math.Abs(origin) > half) return -1;
                    continue;
                }
                float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }

        private static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    /// <summary>The host sets rpm and steerAngle as the physics would; it takes no ray hits.</summary>
    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public float rpm;
        public float steerAngle;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>Unity's built-in layers and the project's user layer "Ground" (8); -1 for others.</summary>
        public static int NameToLayer(string layerName)
        {
            string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
        }
    }

    public static class Physics
    {
        /// <summary>Every layer but Ignore Raycast.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>The nearest hit among active, enabled colliders on the mask's layers, triggers included.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        /// <summary>Every hit along the ray, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var ray = new Ray(origin, direction);
            var hits = new List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit hit;
                if (collider.enabled && (layerMask & 1 << collider.gameObject.layer) != 0 && collider.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
