// Stand-in of Unity's physics, written for this project and kept plain: axis-aligned boxes, vertical
// capsules and spheres, bodies moved in small steps that slide along solid colliders, collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal Vector3 lo, hi;
		internal virtual bool Box { get { return false; } }
		internal virtual Vector3 Size { get { return Vector3.zero; } }
		internal virtual float Radius { get { return 0; } }
		// A vertical capsule: the half length of its inner segment.
		internal virtual float Half { get { return 0; } }
		internal Vector3 Middle(Vector3 offset) { return transform.position + center + offset; }
		internal float Extent { get { return Box ? Math.Min(Size.x, Math.Min(Size.y, Size.z)) / 2 : Radius; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override bool Box { get { return true; } }
		internal override Vector3 Size { get { return size; } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override float Radius { get { return radius; } }
		internal override float Half { get { return Math.Max(0, height / 2 - radius); } }
	}

	public class CharacterController : CapsuleCollider
	{
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		float fall;

		/// <summary>
		/// Move returns nothing in this stub, unlike Unity's CharacterController.Move, which
		/// returns CollisionFlags for the sides that were hit. Here only isGrounded reports
		/// contact, and it is set by any hit whose normal has a y above 0.5. The stub also has no
		/// step offset or slope limit, which Unity's controller uses.
		/// </summary>
		public void Move(Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			Vector3 before = transform.position;
			isGrounded = Physics.Sweep(this, motion).Exists(h => h.Value.y > 0.5f);
			velocity = Time.deltaTime > 0 ? (transform.position - before) / Time.deltaTime : Vector3.zero;
		}
		public bool SimpleMove(Vector3 speed)
		{
			fall = isGrounded ? -1 : fall + Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Player", "cpuProxy", "beetle", "Spew", "wormMouth", "wormProxy", "Bullet", "boar", "bug", "Creeper" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> ignoredLayers = new HashSet<long>();
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), Vector3> touching = new Dictionary<(Collider, Collider), Vector3>();
		static HashSet<(Collider, Collider)> inTrigger = new HashSet<(Collider, Collider)>();

		internal static void Clear() { ignored.Clear(); touching.Clear(); inTrigger.Clear(); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			foreach (long key in new long[] { layer1 * 64L + layer2, layer2 * 64L + layer1 })
				if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
		}
		/// <summary>
		/// This stub takes no third argument, so a pair once ignored stays ignored. Unity's
		/// IgnoreCollision has an optional ignore flag, and passing false lets the two colliders
		/// meet again.
		/// </summary>
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		static bool Meets(Collider a, Collider b)
		{
			return a.gameObject != b.gameObject && !ignored.Contains((a, b))
				&& !ignoredLayers.Contains(a.gameObject.layer * 64L + b.gameObject.layer);
		}

		static List<Collider> colliders;
		static List<Collider> Colliders()
		{
			if (colliders != Host.All<Collider>())
			{
				colliders = Host.All<Collider>();
				Boxes();
			}
			return colliders;
		}

		// Each collider's box, kept from the start of a step for a quick look at what is near.
		static void Boxes() { foreach (Collider c in colliders) Bounds(c, Vector3.zero, 0, out c.lo, out c.hi); }

		// A box round the collider, moved by offset and grown by margin.
		static void Bounds(Collider c, Vector3 offset, float margin, out Vector3 lo, out Vector3 hi)
		{
			Vector3 half = c.Box ? c.Size / 2 : new Vector3(c.Radius, c.Half + c.Radius, c.Radius);
			half += Vector3.one * margin;
			lo = c.Middle(offset) - half;
			hi = c.Middle(offset) + half;
		}
		static bool Near(Vector3 alo, Vector3 ahi, Collider b)
		{
			return alo.x < b.hi.x && b.lo.x < ahi.x && alo.y < b.hi.y && b.lo.y < ahi.y && alo.z < b.hi.z && b.lo.z < ahi.z;
		}

		// Squared distance between two colliders, the first moved by offset: 0 when they overlap.
		// Closer than margin counts too.
		static bool Overlap(Collider a, Vector3 offset, Collider b, float margin = 0)
		{
			if (a.Box && !b.Box) return Overlap(b, Vector3.zero, a, -offset, margin);
			return Overlap(a, offset, b, Vector3.zero, margin);
		}
		static bool Overlap(Collider a, Vector3 offsetA, Collider b, Vector3 offsetB, float margin)
		{
			Vector3 pa = a.Middle(offsetA), pb = b.Middle(offsetB);
			if (a.Box)
			{
				Vector3 d = pa - pb, s = (a.Size + b.Size) / 2 + Vector3.one * margin;
				return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
			}
			float gx, gy, gz;
			if (b.Box)
			{
				Vector3 h = b.Size / 2;
				gx = Gap(pa.x, pa.x, pb.x - h.x, pb.x + h.x);
				gy = Gap(pa.y - a.Half, pa.y + a.Half, pb.y - h.y, pb.y + h.y);
				gz = Gap(pa.z, pa.z, pb.z - h.z, pb.z + h.z);
			}
			else
			{
				gx = pa.x - pb.x;
				gy = Gap(pa.y - a.Half, pa.y + a.Half, pb.y - b.Half, pb.y + b.Half);
				gz = pa.z - pb.z;
			}
			float r = a.Radius + b.Radius + margin;
			return gx * gx + gy * gy + gz * gz < r * r;
		}

		// Where a (moved by offset) meets b: the normal of the contact, pointing from b to a.
		static Vector3 Normal(Collider a, Vector3 offset, Collider b)
		{
			if (a.Box && !b.Box) return -Normal(b, -offset, a);
			Vector3 pa = a.Middle(offset), pb = b.Middle(Vector3.zero), d = pa - pb;
			if (a.Box)
			{
				// two boxes: the axis on which they are nearest to parting
				Vector3 s = (a.Size + b.Size) / 2;
				float[] ds = { d.x, d.y, d.z }, ss = { s.x, s.y, s.z };
				int axis = 0;
				for (int i = 1; i < 3; i++) if (Math.Abs(ds[i]) - ss[i] > Math.Abs(ds[axis]) - ss[axis]) axis = i;
				return Axis(axis) * Math.Sign(ds[axis]);
			}
			// the nearest points of a's inner segment and of b
			float lo = pb.y - (b.Box ? b.Size.y / 2 : b.Half), hi = pb.y + (b.Box ? b.Size.y / 2 : b.Half);
			float y = Mathf.Clamp(Mathf.Clamp(pa.y, lo, hi), pa.y - a.Half, pa.y + a.Half);
			Vector3 near = new Vector3(pb.x, Mathf.Clamp(y, lo, hi), pb.z);
			if (b.Box) near = new Vector3(Mathf.Clamp(pa.x, pb.x - b.Size.x / 2, pb.x + b.Size.x / 2), near.y, Mathf.Clamp(pa.z, pb.z - b.Size.z / 2, pb.z + b.Size.z / 2));
			Vector3 n = new Vector3(pa.x, y, pa.z) - near;
			return n.sqrMagnitude > 1e-10f ? n.normalized : d.normalized;
		}
		static float Gap(float min1, float max1, float min2, float max2) { return Math.Max(0, Math.Max(min2 - max1, min1 - max2)); }

		// Moves a collider's object by motion in small steps. Where a solid collider is met, the part of the
		// motion that goes into it is lost and the rest goes on. Returns what was met, with each contact's normal.
		internal static List<KeyValuePair<Collider, Vector3>> Sweep(Collider c, Vector3 motion)
		{
			Vector3 near, far;
			Bounds(c, Vector3.zero, motion.magnitude + 1, out near, out far);
			List<Collider> solid = Colliders().FindAll(o => o.enabled && !o.isTrigger && Near(near, far, o) && Meets(c, o) && !Overlap(c, Vector3.zero, o));
			List<KeyValuePair<Collider, Vector3>> hits = new List<KeyValuePair<Collider, Vector3>>();
			float size = Math.Max(0.02f, Math.Min(0.1f, c.Extent));
			Vector3 moved = Vector3.zero;
			for (int contact = 0; contact < 4 && motion.sqrMagnitude > 1e-12f; contact++)
			{
				int steps = solid.Count == 0 ? 1 : (int)Math.Ceiling(motion.magnitude / size), i = 0;
				Vector3 step = motion / steps;
				while (i < steps && !solid.Exists(o => Overlap(c, moved + step, o))) { moved += step; i++; }
				if (i == steps) break;
				float lo = 0, hi = 1;
				for (int k = 0; k < 6; k++)
				{
					float mid = (lo + hi) / 2;
					if (solid.Exists(o => Overlap(c, moved + step * mid, o))) hi = mid; else lo = mid;
				}
				moved += step * lo;
				Collider hit = solid.Find(o => Overlap(c, moved + step * (hi - lo), o));
				Vector3 normal = Normal(c, moved, hit);
				hits.Add(new KeyValuePair<Collider, Vector3>(hit, normal));
				motion = step * (steps - i - lo);
				motion -= normal * Math.Min(0, Vector3.Dot(motion, normal));
			}
			c.transform.position += moved;
			Bounds(c, Vector3.zero, 0, out c.lo, out c.hi);
			return hits;
		}
		static Vector3 Axis(int i) { return i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward; }

		// A step of the bodies: forces and gravity, moves, then the collision and trigger messages.
		internal static void Step(float dt)
		{
			Colliders();
			Boxes();
			Dictionary<(Collider, Collider), Vector3> now = new Dictionary<(Collider, Collider), Vector3>();
			foreach (Rigidbody body in Host.All<Rigidbody>())
			{
				GameObject go = body.gameObject;
				if (body.isKinematic) continue;
				body.velocity += (body.useGravity ? gravity : Vector3.zero) * dt + body.force / body.mass * dt;
				body.force = Vector3.zero;
				Collider c = go.collider;
				if (c == null || !c.enabled) { go.transform.position += body.velocity * dt; continue; }
				foreach (KeyValuePair<Collider, Vector3> h in Sweep(c, body.velocity * dt))
				{
					body.velocity -= h.Value * Math.Min(0, Vector3.Dot(body.velocity, h.Value));
					if (!Has(now, (c, h.Key))) now[(c, h.Key)] = h.Value;
				}
			}
			// a pair that met before and still touches goes on touching
			foreach (KeyValuePair<(Collider, Collider), Vector3> t in touching)
				if (!Has(now, t.Key) && Touch(t.Key)) now[t.Key] = t.Value;
			foreach (KeyValuePair<(Collider, Collider), Vector3> t in now)
				Report(t.Key, Has(touching, t.Key) ? "OnCollisionStay" : "OnCollisionEnter", t.Value);
			foreach (KeyValuePair<(Collider, Collider), Vector3> t in touching)
				if (!Has(now, t.Key)) Report(t.Key, "OnCollisionExit", t.Value);
			touching = now;

			List<Collider> all = Colliders().FindAll(o => o.enabled);
			foreach (Collider trigger in all.FindAll(o => o.isTrigger))
				foreach (Collider other in all)
				{
					if (other.isTrigger || (other.rigidbody == null && !(other is CharacterController)) || !Meets(trigger, other)) continue;
					(Collider, Collider) pair = (trigger, other);
					// Only OnTriggerEnter is ever sent here, to both objects. Unlike Unity, this
					// stub sends no OnTriggerStay while the pair keeps overlapping and no
					// OnTriggerExit when they part; the pair is just dropped from inTrigger, so
					// the next overlap enters again.
					if (!Overlap(other, Vector3.zero, trigger)) { inTrigger.Remove(pair); continue; }
					if (!inTrigger.Add(pair)) continue;
					Notify(trigger.gameObject, "OnTriggerEnter", other);
					Notify(other.gameObject, "OnTriggerEnter", trigger);
				}
		}

		// A pair is one contact, whichever of the two it was recorded from.
		static bool Has(Dictionary<(Collider, Collider), Vector3> pairs, (Collider, Collider) pair)
		{
			return pairs.ContainsKey(pair) || pairs.ContainsKey((pair.Item2, pair.Item1));
		}
		static bool Touch((Collider, Collider) pair)
		{
			Collider a = pair.Item1, b = pair.Item2;
			return a.enabled && b.enabled && !a.destroyed && !b.destroyed && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && Meets(a, b) && Overlap(a, Vector3.zero, b, 0.05f);
		}

		static void Report((Collider, Collider) pair, string message, Vector3 normal)
		{
			// Each side gets exactly one contact, and its point is the first collider's object
			// position. Unity instead reports points where the two surfaces touch.
			Notify(pair.Item1.gameObject, message, new Collision { collider = pair.Item2, contacts = new[] { new ContactPoint { point = pair.Item1.transform.position, normal = normal } } });
			Notify(pair.Item2.gameObject, message, new Collision { collider = pair.Item1, contacts = new[] { new ContactPoint { point = pair.Item1.transform.position, normal = -normal } } });
		}
		static void Notify(GameObject go, string message, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) Host.Call((MonoBehaviour)c, message, arg, true);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}
		// The nearest solid collider along the ray; one that holds the ray's origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			hitInfo.distance = distance;
			foreach (Collider c in Colliders())
			{
				if (!c.enabled || c.isTrigger || c.gameObject.layer == 2 || !Crosses(origin, dir, hitInfo.distance, c)) continue;
				float t;
				Vector3 normal;
				if (Hit(c, origin, dir, out t, out normal) && t <= hitInfo.distance)
				{
					hitInfo.distance = t;
					hitInfo.point = origin + dir * t;
					hitInfo.normal = normal;
					hitInfo.collider = c;
				}
			}
			if (hitInfo.collider == null) hitInfo = new RaycastHit();
			return hitInfo.collider != null;
		}

		// Whether the ray comes near the collider's box at all (the box is from the step's start: a unit of slack).
		static bool Crosses(Vector3 o, Vector3 d, float distance, Collider c)
		{
			float near = 0, far = distance;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { c.lo.x - 1, c.lo.y - 1, c.lo.z - 1 }, his = { c.hi.x + 1, c.hi.y + 1, c.hi.z + 1 };
			for (int i = 0; i < 3 && near <= far; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < los[i] || os[i] > his[i]) return false; continue; }
				float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far;
		}

		static bool Hit(Collider c, Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			Vector3 p = c.Middle(Vector3.zero);
			t = float.MaxValue;
			normal = Vector3.zero;
			if (c.Box)
			{
				Vector3 lo = p - c.Size / 2, hi = p + c.Size / 2;
				float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
				if (os[0] > los[0] && os[0] < his[0] && os[1] > los[1] && os[1] < his[1] && os[2] > los[2] && os[2] < his[2]) return false;
				float near = 0, far = float.MaxValue;
				int face = -1;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < los[i] || os[i] > his[i]) return false; continue; }
					float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > near) { near = t1; face = i; }
					far = Math.Min(far, t2);
					if (near > far) return false;
				}
				if (face < 0) return false;
				t = near;
				normal = Axis(face) * -Math.Sign(ds[face]);
				return true;
			}
			float r = c.Radius, y0 = p.y - c.Half, y1 = p.y + c.Half;
			Vector3 inner = new Vector3(p.x, Mathf.Clamp(o.y, y0, y1), p.z);
			if ((o - inner).sqrMagnitude < r * r) return false;
			// the side of the cylinder
			float a = d.x * d.x + d.z * d.z, bx = o.x - p.x, bz = o.z - p.z;
			if (a > 1e-9f)
			{
				float b = bx * d.x + bz * d.z, disc = b * b - a * (bx * bx + bz * bz - r * r);
				if (disc >= 0)
				{
					float s = (-b - (float)Math.Sqrt(disc)) / a, y = o.y + d.y * s;
					if (s >= 0 && y >= y0 && y <= y1) { t = s; normal = new Vector3(o.x + d.x * s - p.x, 0, o.z + d.z * s - p.z).normalized; }
				}
			}
			// the two caps
			foreach (float cy in new[] { y0, y1 })
			{
				Vector3 m = o - new Vector3(p.x, cy, p.z);
				float b = Vector3.Dot(m, d), disc = b * b - (m.sqrMagnitude - r * r);
				if (disc < 0) continue;
				float s = -b - (float)Math.Sqrt(disc);
				if (s >= 0 && s < t) { t = s; normal = (m + d * s).normalized; }
			}
			return t < float.MaxValue;
		}
	}
}
