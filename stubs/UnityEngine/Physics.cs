// Stand-in for the Unity engine (not Unity's code): cameras, box colliders and raycasts.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        /// <summary>
        /// Unity's Ray normalizes its direction, but this one keeps it as given, so Raycast
        /// distances and maxDistance are measured in multiples of its length.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    // A box of size 1 centred on its transform's position.
    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                // Tags are not checked: this returns the first active, enabled Camera in creation
                // order, while Unity's Camera.main needs the MainCamera tag.
                foreach (var go in StandIn.objects)
                    if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera camera && camera.enabled) return camera;
                return null;
            }
        }

        // A screen point (x, y) is the world point (x, y); the ray looks along +z.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var go in StandIn.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.components)
                {
                    if (!(c is BoxCollider box) || !box.enabled || c.destroyed) continue;
                    float distance = Enter(ray, go.transform.position);
                    if (distance >= 0f && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                        hitInfo = new RaycastHit { collider = box, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        // Where the ray enters the unit box around centre, or -1 if it misses (or starts inside).
        static float Enter(Ray ray, Vector3 centre)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = ray.origin[axis], d = ray.direction[axis], min = centre[axis] - 0.5f, max = centre[axis] + 0.5f;
                if (d == 0f)
                {
                    if (o < min || o > max) return -1f;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }
    }
}
