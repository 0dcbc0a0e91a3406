// Stand-in for the Unity engine: 2D colliders and bodies, without forces. EngineLoop sends the
// contact messages when two colliders start to overlap (axis-aligned boxes in world space).
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get { return gameObject.GetComponentInParent<Rigidbody2D>(); }
        }

        internal virtual void GetLocalBox(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(-0.5f, -0.5f);
            max = new Vector2(0.5f, 0.5f);
        }

        // The local box moved by offset, scaled by the product of localScales up the hierarchy
        // and placed at transform.position. Rotation is not applied.
        internal void GetWorldBox(out Vector2 min, out Vector2 max)
        {
            Vector2 localMin;
            Vector2 localMax;
            GetLocalBox(out localMin, out localMax);
            Vector3 scale = transform.lossyScale;
            Vector3 origin = transform.position;
            float x1 = origin.x + (localMin.x + offset.x) * scale.x;
            float x2 = origin.x + (localMax.x + offset.x) * scale.x;
            float y1 = origin.y + (localMin.y + offset.y) * scale.y;
            float y2 = origin.y + (localMax.y + offset.y) * scale.y;
            min = new Vector2(Math.Min(x1, x2), Math.Min(y1, y2));
            max = new Vector2(Math.Max(x1, x2), Math.Max(y1, y2));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override void GetLocalBox(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(-size.x / 2f, -size.y / 2f);
            max = new Vector2(size.x / 2f, size.y / 2f);
        }
    }

    // Takes part in contacts by the bounding box of its points.
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[]
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        public int GetTotalPointCount()
        {
            return points == null ? 0 : points.Length;
        }

        internal override void GetLocalBox(out Vector2 min, out Vector2 max)
        {
            if (points == null || points.Length == 0)
            {
                min = Vector2.zero;
                max = Vector2.zero;
                return;
            }
            min = points[0];
            max = points[0];
            foreach (Vector2 p in points)
            {
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collision2D
    {
        private readonly Collider2D other;

        internal Collision2D(Collider2D collider)
        {
            other = collider;
        }

        // The other object's collider, as in Unity.
        public Collider2D collider
        {
            get { return other; }
        }
    }
}
