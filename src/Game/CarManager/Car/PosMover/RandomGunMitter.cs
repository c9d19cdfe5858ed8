/*
 * Casts a zero-radius sphere from origin along the 2D direction, with z zero, on one layer. It
 * aims at the nearest hit point, or keeps the direction when nothing is hit.
 */
using UnityEngine;

public class RandomGunMitter
{
	public MinimalistCache CacheChanges { get; set; }

	public Ray Hit(Ray2D ray, Vector3 origin, string layerName)
	{
		var hits = Physics.SphereCastAll(origin, 0f, ray.direction, Mathf.Infinity, LayerMask.GetMask(layerName));
		System.Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));
		return hits.Length > 0 ? new Ray(origin, hits[0].point - origin) : new Ray(origin, ray.direction);
	}
}
