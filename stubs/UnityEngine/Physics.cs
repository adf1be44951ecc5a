// Stand-in for the Unity engine, written for this game's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		internal float hitDistance;

		public Collider collider { get { return hitCollider; } }

		public Vector3 point { get { return hitPoint; } }

		// The Rigidbody on the collider's object or its nearest parent that has one.
		public Rigidbody rigidbody
		{
			get
			{
				if (hitCollider is null) return null;
				for (Transform t = hitCollider.transform; t is not null; t = t.parentTransform)
				{
					Rigidbody body = t.go.GetComponent<Rigidbody>();
					if (body is not null) return body;
				}
				return null;
			}
		}

		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				if (body is not null) return body.transform;
				return hitCollider is null ? null : hitCollider.transform;
			}
		}
	}

	// Rays against the active, enabled box colliders.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			List<RaycastHit> hits = Cast(origin, direction);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return Cast(origin, direction).ToArray(); }

		// Hits sorted nearest first. A ray starting inside a box does not hit it, as in Unity.
		static List<RaycastHit> Cast(Vector3 origin, Vector3 direction)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir.magnitude == 0f) return hits;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					BoxCollider box = c as BoxCollider;
					if (box is null || box.destroyed || !box.enabled) continue;
					Transform t = go.transformComponent;
					float distance;
					if (!Slab(t.InverseTransformPoint(origin), t.InverseTransformVector(dir), box.center, box.size, out distance)) continue;
					hits.Add(new RaycastHit { hitCollider = box, hitPoint = origin + dir * distance, hitDistance = distance });
				}
			}
			hits.Sort((a, b) => a.hitDistance.CompareTo(b.hitDistance));
			return hits;
		}

		// Ray o + d*t against the box; t is the world distance because d is the local image of a unit world direction.
		static bool Slab(Vector3 o, Vector3 d, Vector3 center, Vector3 size, out float enter)
		{
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
			float[] cs = { center.x, center.y, center.z }, ss = { size.x, size.y, size.z };
			enter = float.NegativeInfinity;
			float exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float half = System.Math.Abs(ss[i]) * 0.5f, min = cs[i] - half, max = cs[i] + half;
				if (System.Math.Abs(ds[i]) < 1e-12f)
				{
					if (os[i] < min || os[i] > max) return false;
					continue;
				}
				float t1 = (min - os[i]) / ds[i], t2 = (max - os[i]) / ds[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > enter) enter = t1;
				if (t2 < exit) exit = t2;
				if (enter > exit) return false;
			}
			return enter >= 0f && !float.IsInfinity(enter);
		}
	}
}
