// Plain stand-in for the Unity engine (not Unity): colliders, ray casts and rigid bodies. Nothing is
// simulated: bodies keep the velocity that forces give them, and the host delivers contacts.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    /// <summary>A box of the given size around center, turning with its transform.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The distance along the ray to the box; a box that holds the ray's start is not hit.</summary>
        internal bool Raycast(Vector3 origin, Vector3 direction, out float distance)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            Vector3 start = inverse * (origin - transform.position) - center;
            Vector3 along = inverse * direction;
            float[] s = { start.x, start.y, start.z }, d = { along.x, along.y, along.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (Math.Abs(s[i]) > half[i]) { near = float.PositiveInfinity; }
                    continue;
                }
                float t1 = (-half[i] - s[i]) / d[i], t2 = (half[i] - s[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near >= 0f && near <= far;
        }
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        /// <summary>Every layer but 2, Ignore Raycast.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>The nearest collider of an active scene object in range, on a layer of the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 unit = direction / direction.magnitude;
            var boxes = EngineHost.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components.OfType<BoxCollider>());
            foreach (BoxCollider box in boxes)
            {
                if (box.Raycast(origin, unit, out float distance) && distance <= maxDistance && distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = box, point = origin + unit * distance, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>Impulse changes velocity by force / mass; Force does so over one physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
    }
}
