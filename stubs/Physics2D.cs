// Stand-in for the Unity engine: 2D colliders and the queries on them. No physics is simulated.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public abstract class Collider2D : Component
    {
        public abstract Bounds bounds { get; }

        /// <summary>How far the point lies from the shape; 0 inside it or on its edge.</summary>
        internal abstract float Distance(Vector2 point);

        /// <summary>How far along the unit direction the ray from origin enters the shape; 0 if it starts inside, infinity if never.</summary>
        internal abstract float Hit(Vector2 origin, Vector2 direction);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds => new Bounds(transform.position, size);

        internal override float Distance(Vector2 point)
        {
            float dx = MathF.Max(MathF.Abs(point.x - transform.position.x) - size.x / 2, 0);
            float dy = MathF.Max(MathF.Abs(point.y - transform.position.y) - size.y / 2, 0);
            return MathF.Sqrt(dx * dx + dy * dy);
        }

        internal override float Hit(Vector2 origin, Vector2 direction)
        {
            float near = 0;
            float far = float.PositiveInfinity;
            Slab(origin.x, direction.x, bounds.min.x, bounds.max.x, ref near, ref far);
            Slab(origin.y, direction.y, bounds.min.y, bounds.max.y, ref near, ref far);
            return near <= far ? near : float.PositiveInfinity;
        }

        // Narrows [near, far] to where the ray is between min and max on one axis. With no motion on
        // the axis the bounds are infinite, so the ray is kept only while it lies between them.
        static void Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds(transform.position, new Vector3(radius * 2, radius * 2, 0));

        internal override float Distance(Vector2 point) => MathF.Max((point - (Vector2)transform.position).magnitude - radius, 0);

        internal override float Hit(Vector2 origin, Vector2 direction)
        {
            Vector2 m = origin - (Vector2)transform.position;
            float b = m.x * direction.x + m.y * direction.y;
            float c = m.x * m.x + m.y * m.y - radius * radius;
            if (c <= 0)
            {
                return 0;
            }
            float t = -b - MathF.Sqrt(b * b - c);
            return t >= 0 ? t : float.PositiveInfinity;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Every collider of the scene's active objects that comes within radius of point.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            SceneManager.ActiveComponents<Collider2D>().Where(c => c.Distance(point) <= radius).ToArray();

        /// <summary>As in the engine, a ray hits a collider that holds its origin, at distance 0, unless this is set false.</summary>
        public static bool queriesStartInColliders = true;

        /// <summary>The nearest collider that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D nearest = new RaycastHit2D { distance = distance };
            foreach (Collider2D collider in SceneManager.ActiveComponents<Collider2D>().Where(c => queriesStartInColliders || c.Distance(origin) > 0))
            {
                float t = collider.Hit(origin, direction.normalized);
                if (t <= nearest.distance)
                {
                    nearest = new RaycastHit2D { collider = collider, distance = t };
                }
            }
            return nearest;
        }
    }
}
