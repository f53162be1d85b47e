// A plain stand-in for the Unity engine: boxes, bodies, ray casts and layers. The step that moves
// the bodies and sends the collision and trigger messages is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal virtual Vector2 Size => new Vector2(0f, 0f);

        /// <summary>
        /// The box, centred on the position plus offset; rotation and scale are ignored.
        /// </summary>
        internal (float minX, float minY, float maxX, float maxY) Box
        {
            get
            {
                Vector3 center = transform.position + offset;
                return (center.x - Size.x / 2f, center.y - Size.y / 2f, center.x + Size.x / 2f, center.y + Size.y / 2f);
            }
        }

        /// <summary>
        /// The body on this object or its nearest parent that has one.
        /// </summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size => size;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        // The built-in layers keep their numbers; a project layer gets the next free one from 8.
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest collider on the layers that the ray meets within distance; a ray that starts
        /// inside a box meets it at once.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector3 d = Vector3.Normalize(direction);
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D collider in Engine.Colliders().Where(c => OnLayers(c, layerMask)))
            {
                var box = collider.Box;
                float enter = 0f, exit = float.MaxValue;
                bool meets = Slab(origin.x, d.x, box.minX, box.maxX, ref enter, ref exit) && Slab(origin.y, d.y, box.minY, box.maxY, ref enter, ref exit);
                if (meets && enter <= distance && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Engine.Colliders().Where(c => OnLayers(c, layerMask)).Where(c =>
            {
                var box = c.Box;
                float dx = point.x - Math.Clamp(point.x, box.minX, box.maxX), dy = point.y - Math.Clamp(point.y, box.minY, box.maxY);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        static bool OnLayers(Collider2D collider, int layerMask) => (layerMask & 1 << collider.gameObject.layer) != 0;
    }
}
