// Stand-in for UnityEngine.Physics: queries against the world bounds of the enabled colliders in the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, 0f, direction, maxDistance, layerMask, queryTriggerInteraction).Count > 0;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, radius, direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var found = new List<Collider>();
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
                if ((c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius)
                    found.Add(c);
            return found.ToArray();
        }

        // Hits come nearest first. A ray does not hit a box it starts in; a sphere does, at distance 0.
        private static List<RaycastHit> Cast(Vector3 origin, float radius, Vector3 direction, float maxDistance,
            int layerMask, QueryTriggerInteraction query)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in Candidates(layerMask, query))
            {
                Bounds b = c.bounds;
                float t;
                bool hit = radius > 0f
                    ? SweepSphere(b, origin, radius, dir, maxDistance, out t)
                    : b.IntersectRay(new Ray(origin, dir), out t) && t > 0f && t <= maxDistance;
                // For a sphere overlapping at the start, Unity reports the zero vector as point;
                // here it is the box point nearest the origin.
                if (hit)
                    hits.Add(new RaycastHit { collider = c, point = b.ClosestPoint(origin + dir * t), distance = t });
            }
            // Unity leaves the order of SphereCastAll results undefined; this stub sorts them.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        // The gap between the moving sphere and the box is convex in t: find where it is
        // smallest, then the first t before that where it closes.
        private static bool SweepSphere(Bounds box, Vector3 origin, float radius, Vector3 dir, float maxDistance, out float t)
        {
            float Gap(float at) => (box.ClosestPoint(origin + dir * at) - (origin + dir * at)).magnitude - radius;

            t = 0f;
            if (Gap(0f) <= 0f)
                return true;
            float hi = Mathf.Min(maxDistance, Vector3.Dot(box.center - origin, dir) + box.extents.magnitude + radius);
            if (hi <= 0f)
                return false;
            float lo = 0f, end = hi;
            for (int i = 0; i < 100; i++)
            {
                float m1 = lo + (end - lo) / 3f, m2 = end - (end - lo) / 3f;
                if (Gap(m1) <= Gap(m2))
                    end = m2;
                else
                    lo = m1;
            }
            float nearest = (lo + end) * 0.5f;
            if (Gap(nearest) > 0f)
                return false;
            lo = 0f;
            hi = nearest;
            for (int i = 0; i < 50; i++)
            {
                float mid = (lo + hi) * 0.5f;
                if (Gap(mid) <= 0f)
                    hi = mid;
                else
                    lo = mid;
            }
            t = hi;
            return true;
        }

        private static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction query)
        {
            bool triggers = query != QueryTriggerInteraction.Ignore;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger))
                    yield return c;
            }
        }
    }
}
