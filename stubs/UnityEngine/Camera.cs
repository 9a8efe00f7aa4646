// Stands in for the Unity engine (orthographic Camera, BoxCollider, Physics, LayerMask), written from the callers in this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static List<Camera> sAll = new List<Camera>();
		public bool orthographic = true;
		public float orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;

		public Camera() { sAll.Add(this); }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				sAll.RemoveAll(c => c.mDestroyed);
				foreach (Camera c in sAll)
				{
					GameObject g = c.mGameObject;
					if (c.enabled && !g.mAsset && g.tag == "MainCamera" && g.activeInHierarchy) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// This maps orthographically whatever the orthographic field says, while Unity uses a
			// perspective projection for a camera whose orthographic is false.
			Vector3 v = new Vector3((p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect, (p.y / Screen.height - 0.5f) * 2f * orthographicSize, p.z);
			return transform.position + transform.rotation * v;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((v.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, (v.y / (2f * orthographicSize) + 0.5f) * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			p.z = nearClipPlane;
			return new Ray(ScreenToWorldPoint(p), transform.forward);
		}
	}

	public class Collider : Component
	{
		internal static List<Collider> sAll = new List<Collider>();
		public bool enabled = true, isTrigger;
		public Collider() { sAll.Add(this); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool hit = false;
			Collider.sAll.RemoveAll(c => c.mDestroyed);
			foreach (Collider c in Collider.sAll)
			{
				BoxCollider box = c as BoxCollider;
				GameObject g = c.mGameObject;
				// Only enabled BoxColliders are tested, and each box stays aligned to the world
				// axes with its rotation ignored. Unity hits every collider type and rotated boxes
				// too.
				if (box == null || !c.enabled || g.mAsset || (layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
				Vector3 s = c.transform.lossyScale, mid = c.transform.position + Vector3.Scale(box.center, s);
				Vector3 ext = Vector3.Scale(box.size, s) * 0.5f;
				float tmin = 0f, tmax = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = C(origin, i), dir = C(d, i), e = Math.Abs(C(ext, i)), lo = C(mid, i) - e, hi = C(mid, i) + e;
					if (Math.Abs(dir) < 1e-9f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > tmin) { tmin = t1; axis = i; }
					tmax = Math.Min(tmax, t2);
					miss = tmin > tmax;
				}
				// a ray starting inside a box does not hit it (as in Unity)
				if (miss || axis < 0 || tmin > best) continue;
				best = tmin;
				hit = true;
				Vector3 n = Vector3.zero;
				float sg = -Math.Sign(C(d, axis));
				if (axis == 0) n.x = sg; else if (axis == 1) n.y = sg; else n.z = sg;
				hitInfo = new RaycastHit { point = origin + d * tmin, normal = n, distance = tmin, collider = c };
			}
			return hit;
		}
		static float C(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}

	public struct LayerMask
	{
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "LaserActive", "Ground", "Player", "Enemy", "Bullet", "Effect" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int i) { LayerMask m; m.value = i; return m; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(sNames, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < sNames.Length ? sNames[layer] : ""; }
	}
}
