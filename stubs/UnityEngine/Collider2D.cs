// Stand-in for UnityEngine.Collider2D and BoxCollider2D: 2D shapes tested by their bounds in the XY plane.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; } = Vector2.zero;

        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);

        // Sweeps these bounds along direction; other colliders of this object are skipped,
        // ones already touching are hit at distance 0.
        public int Cast(Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance = Mathf.Infinity)
        {
            Bounds self = bounds;
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D other in FindObjectsOfType<Collider2D>())
            {
                if (other.gameObject == gameObject || !other.enabled || !contactFilter.Accepts(other))
                    continue;
                Bounds target = other.bounds;
                Bounds grown = new Bounds(new Vector2(target.center.x, target.center.y),
                    new Vector3(target.size.x + self.size.x, target.size.y + self.size.y, 1f));
                Ray ray = new Ray(new Vector2(self.center.x, self.center.y), dir);
                if (grown.IntersectRay(ray, out float t) && t <= distance)
                {
                    Vector2 moved = new Vector2(self.center.x, self.center.y) + dir * t;
                    Vector3 point = target.ClosestPoint(new Vector3(moved.x, moved.y, target.center.z));
                    // Only collider, point and distance are filled; Unity's Cast also gives the
                    // normal, centroid and fraction.
                    hits.Add(new RaycastHit2D { collider = other, point = point, distance = t });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int count = System.Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++)
                results[i] = hits[i];
            return count;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector2 half = size * 0.5f;
                Bounds b = new Bounds(transform.TransformPoint(offset - half), Vector3.zero);
                b.Encapsulate(transform.TransformPoint(offset + new Vector2(half.x, -half.y)));
                b.Encapsulate(transform.TransformPoint(offset + new Vector2(-half.x, half.y)));
                b.Encapsulate(transform.TransformPoint(offset + half));
                return b;
            }
        }
    }
}
