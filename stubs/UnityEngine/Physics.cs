// Stands in for Unity's engine (see README.md): colliders, rays and layers, written from the
// scripts' calls. There is no physics beyond trigger overlaps and rays: see Host for the triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// The world-space box around the collider.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal bool IsLive
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// The Rigidbody on this object or the nearest parent.
        /// </summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        public override Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = -min;
                for (int corner = 0; corner < 8; corner++)
                {
                    Vector3 local = center + new Vector3(
                        (corner & 1) == 0 ? -size.x / 2 : size.x / 2,
                        (corner & 2) == 0 ? -size.y / 2 : size.y / 2,
                        (corner & 4) == 0 ? -size.z / 2 : size.z / 2);
                    Vector3 world = transform.position + transform.rotation * local;
                    min = new Vector3(Math.Min(min.x, world.x), Math.Min(min.y, world.y), Math.Min(min.z, world.z));
                    max = new Vector3(Math.Max(max.x, world.x), Math.Max(max.y, world.y), Math.Max(max.z, world.z));
                }
                return new Bounds((min + max) / 2f, max - min);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + transform.rotation * center, new Vector3(radius, radius, radius) * 2f); }
        }
    }

    public class Rigidbody : Component
    {
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        const int IgnoreRaycastLayer = 2;

        /// <summary>
        /// Every enabled collider on a layer of the mask whose bounds the ray enters within
        /// maxDistance, in no set order. A collider the ray starts inside is not hit.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask = ~(1 << IgnoreRaycastLayer))
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 unit = direction.normalized;
            foreach (Component component in World.components)
            {
                Collider collider = component as Collider;
                if (collider == null || !collider.IsLive || (layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                Bounds box = collider.bounds;
                float distance;
                if (!box.Contains(origin) && box.IntersectRay(origin, unit, out distance) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { distance = distance, collider = collider });
                }
            }
            return hits.ToArray();
        }
    }

    /// <summary>
    /// Layer names as the project's Tags and Layers settings define them; the host adds its own.
    /// </summary>
    public struct LayerMask
    {
        internal static string[] layerNames = BuiltInLayers();

        internal static string[] BuiltInLayers()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            return names;
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layerNames, layerName);
        }

        /// <summary>
        /// The bits of the named layers; unknown names add nothing.
        /// </summary>
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
