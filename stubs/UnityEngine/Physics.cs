// Stand-in for the game engine: colliders, Rigidbody, Ray, Physics queries and the orthographic Camera.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; }
				return null;
			}
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		// Sphere radius in world units, or the half extents of the world-aligned box.
		internal virtual float Radius { get { return 0; } }
		internal virtual Vector3 Half { get { return Vector3.zero; } }

		internal bool Overlaps(Collider o)
		{
			if (Radius > 0 && o.Radius > 0) return Vector3.Distance(Center, o.Center) <= Radius + o.Radius;
			if (Radius > 0) return o.Touches(Center, Radius);
			if (o.Radius > 0) return Touches(o.Center, o.Radius);
			Vector3 d = Center - o.Center, h = Half + o.Half;
			return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y && Mathf.Abs(d.z) <= h.z;
		}

		internal bool Touches(Vector3 p, float r)
		{
			if (Radius > 0) return Vector3.Distance(p, Center) <= r + Radius;
			Vector3 c = Center, h = Half;
			Vector3 q = new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
			return Vector3.Distance(p, q) <= r;
		}

		// Distance along a unit ray to where it enters this collider, or -1.
		internal float Cast(Vector3 o, Vector3 d)
		{
			Vector3 c = Center;
			if (Radius > 0) {
				Vector3 oc = o - c;
				float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - Radius * Radius);
				return disc < 0 ? -1 : -b - Mathf.Sqrt(disc);
			}
			Vector3 h = Half;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] oo = { o.x - c.x, o.y - c.y, o.z - c.z }, dd = { d.x, d.y, d.z }, hh = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(dd[i]) < 1e-8f) { if (Mathf.Abs(oo[i]) > hh[i]) return -1; continue; }
				float t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Mathf.Max(tmin, t1);
				tmax = Mathf.Min(tmax, t2);
			}
			return tmin <= tmax ? tmin : -1;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override float Radius
		{
			get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 Center { get { return transform.TransformPoint(center); } }
		internal override Vector3 Half
		{
			get
			{
				// A rotated box is replaced by the world-aligned box around it, so overlap and ray
				// tests cover more space than Unity's oriented boxes.
				Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
				Quaternion q = transform.rotation;
				Vector3 a = q * new Vector3(s.x, 0, 0), b = q * new Vector3(0, s.y, 0), c = q * new Vector3(0, 0, s.z);
				return new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		internal static List<Collider> Colliders()
		{
			List<Collider> r = new List<Collider>();
			foreach (GameObject go in Player.objects)
				foreach (Component c in go.components) if (c is Collider && ((Collider)c).Live) r.Add((Collider)c);
			return r;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders()) {
				float t = c.Cast(origin, d);
				if (t >= 0 && t <= best) { best = t; hit.collider = c; }
			}
			if (hit.collider == null) return false;
			hit.distance = best;
			hit.point = origin + d * best;
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Colliders()) if (c.Touches(position, radius)) r.Add(c);
			return r.ToArray();
		}

		static HashSet<long> touching = new HashSet<long>();

		internal static void Reset() { touching.Clear(); }

		// One physics step: moves the bodies, then sends OnTriggerEnter for each newly overlapping pair.
		internal static void Step()
		{
			List<Collider> all = Colliders();
			List<Collider> bodies = new List<Collider>();
			foreach (Collider c in all) {
				// Only a Rigidbody on the collider's own object counts, whereas Unity also uses
				// one on a parent, as attachedRigidbody finds.
				Rigidbody rb = c.GetComponent<Rigidbody>();
				if (rb) bodies.Add(c);
			}
			foreach (GameObject go in Player.objects.ToArray()) {
				Rigidbody rb = go.GetComponent<Rigidbody>();
				// Velocity only moves the body: useGravity and contacts never change it, unlike
				// Unity, where gravity and collisions act on it.
				if (rb && !rb.isKinematic && go.activeInHierarchy) go.transform.position += rb.velocity * Time.fixedDeltaTime * Time.timeScale;
			}
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> enter = new List<Collider[]>();
			foreach (Collider a in bodies) {
				foreach (Collider b in all) {
					if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
					// Any overlapping pair fires, trigger or not, and only on entry; Unity sends
					// OnTriggerEnter only when one collider is a trigger, and also sends stay and
					// exit messages.
					if (now.Add(key) && !touching.Contains(key)) enter.Add(new Collider[] { a, b });
				}
			}
			touching = now;
			foreach (Collider[] p in enter) {
				if (p[0].gameObject.activeInHierarchy) Player.Send(p[0].gameObject, "OnTriggerEnter", new object[] { p[1] }, false);
				if (p[1].gameObject.activeInHierarchy) Player.Send(p[1].gameObject, "OnTriggerEnter", new object[] { p[0] }, false);
			}
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c && c.enabled) return c; }
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// The orthographic flag is ignored here: the projection is always orthographic, unlike
			// Unity, which also projects in perspective.
			Transform t = transform;
			Vector3 d = p - t.position;
			return new Vector3((Vector3.Dot(d, t.right) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				(Vector3.Dot(d, t.up) / (2 * orthographicSize) + 0.5f) * Screen.height, Vector3.Dot(d, t.forward));
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Transform t = transform;
			return t.position + t.right * ((p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect)
				+ t.up * ((p.y / Screen.height - 0.5f) * 2 * orthographicSize) + t.forward * p.z;
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
		}
	}
}
