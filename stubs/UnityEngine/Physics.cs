// Stands in for Unity's physics, plainly: Rigidbody under gravity and forces on the ground plane y = 0, colliders
// that overlap by their world bounds and send the trigger and collision messages, bodies and characters stopped at
// the face of a solid collider that does not move, CharacterController.Move,
// Physics.SphereCast (against the colliders' bounds), Bounds and Ray.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic, useGravity = true;
		internal Vector3 force;
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) => force += f / mass;
	}

	public abstract class Collider : Component
	{
		public bool isTrigger, enabled = true;
		public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
		internal abstract Vector3 Extents { get; }
		internal virtual Vector3 Center => Vector3.zero;
		// World axis-aligned bounds of the (possibly rotated and scaled) shape.
		public Bounds bounds
		{
			get
			{
				var t = transform; Vector3 e = Vector3.Scale(Extents, Abs(t.lossyScale));
				Quaternion q = t.rotation;
				Vector3 ax = Abs(q * new Vector3(e.x, 0, 0)), ay = Abs(q * new Vector3(0, e.y, 0)), az = Abs(q * new Vector3(0, 0, e.z));
				return new Bounds(t.TransformPoint(Center), (ax + ay + az) * 2);
			}
		}
		static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Extents => size / 2;
		internal override Vector3 Center => center;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center; public float radius = 0.5f;
		internal override Vector3 Extents => Vector3.one * radius;
		internal override Vector3 Center => center;
	}
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public class CharacterController : Collider
	{
		public Vector3 center = new Vector3(0, 1, 0); public float radius = 0.5f, height = 2;
		internal override Vector3 Extents => new Vector3(radius, Math.Max(radius, height / 2), radius);
		internal override Vector3 Center => center;
		public Vector3 velocity { get; private set; }
		public CollisionFlags Move(Vector3 motion)
		{
			motion = Physics.Blocked(bounds, motion);
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.Below;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 size { get => extents * 2; set => extents = value / 2; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
		public bool IntersectRay(Ray r, out float distance)
		{
			float t0 = 0, t1 = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = r.origin[i], d = r.direction[i], lo = min[i], hi = max[i];
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) { distance = 0; return false; } continue; }
				float a = (lo - o) / d, b = (hi - o) / d;
				if (a > b) (a, b) = (b, a);
				t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
				if (t0 > t1) { distance = 0; return false; }
			}
			distance = t0;
			return true;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// Fraction of ground speed lost per second while rolling, and the share of a fall's speed kept on a bounce.
		const float RollingLoss = 0.3f, Bounce = 0.3f;
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		// The colliders and their bounds as the last physics step left them, which SphereCast looks through.
		static List<Collider> stepped = new List<Collider>();
		static Bounds[] steppedBounds = new Bounds[0];

		// The nearest collider whose bounds, grown by the radius, the ray meets within maxDistance, leaving out those
		// around the origin (the caster's own).
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = default;
			for (int i = 0; i < stepped.Count; i++)
			{
				var b = steppedBounds[i];
				if (stepped[i].destroyed || b.Contains(origin)) continue;
				b.extents += Vector3.one * radius;
				if (b.IntersectRay(new Ray(origin, direction), out float d) && d <= maxDistance) { hit.collider = stepped[i]; maxDistance = d; }
			}
			return hit.collider != null;
		}

		internal static List<Collider> Colliders()
		{
			var l = new List<Collider>();
			foreach (var g in Engine.objects)
				if (g.components.Count > 1 && !g.destroyed && g.activeInHierarchy)
					foreach (var c in g.components) if (c is Collider k && k.enabled) l.Add(k);
			return l;
		}

		// The solid colliders that do not move, as of the last physics step.
		static List<Bounds> walls = new List<Bounds>();

		// The motion cut short on x and z where it would take the bounds into a wall they are not already in: they
		// stop at its face.
		internal static Vector3 Blocked(Bounds from, Vector3 motion)
		{
			foreach (var w in walls)
			{
				var to = from;
				to.center += motion;
				if (Overlap(from, w) || !Overlap(to, w)) continue;
				for (int k = 0; k < 3; k += 2)
					if (from.max[k] <= w.min[k]) motion[k] = Math.Min(motion[k], w.min[k] - from.max[k]);
					else if (from.min[k] >= w.max[k]) motion[k] = Math.Max(motion[k], w.max[k] - from.min[k]);
			}
			return motion;
		}

		// Overlap with some depth on every axis; faces that only touch do not count.
		static bool Overlap(Bounds a, Bounds b) =>
			a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;

		internal static void Step(float dt)
		{
			var colliders = new List<Collider>();
			foreach (var g in Engine.objects.ToArray())
			{
				if (g.components.Count == 1 || g.destroyed || !g.activeInHierarchy) continue;
				foreach (var c in g.components) if (c is Collider k && k.enabled) colliders.Add(k);
				var rb = g.GetComponent<Rigidbody>();
				if (rb == null) continue;
				if (rb.isKinematic) { rb.force = Vector3.zero; continue; }
				if (rb.useGravity) rb.velocity += gravity * dt;
				rb.velocity += rb.force * dt;
				rb.force = Vector3.zero;
				var col = g.GetComponent<Collider>();
				Vector3 want = rb.velocity * dt, move = col != null && !col.isTrigger ? Blocked(col.bounds, want) : want, v0 = rb.velocity;
				if (move.x != want.x) v0.x = 0;
				if (move.z != want.z) v0.z = 0;
				rb.velocity = v0;
				g.transform.position += move;
				float bottom = col != null && !col.isTrigger ? col.bounds.min.y : g.transform.position.y;
				if (bottom < 0)
				{
					g.transform.position += new Vector3(0, -bottom, 0);
					var v = rb.velocity;
					v.y = v.y < -1 ? -v.y * Bounce : 0;
					float keep = Math.Max(0, 1 - RollingLoss * dt);
					v.x *= keep; v.z *= keep;
					rb.velocity = v;
				}
			}
			Contacts(colliders);
		}

		// Every collider that moves (on a Rigidbody or a CharacterController) against every other collider: a trigger
		// pair needs one of them to move, a collision pair needs a Rigidbody that is not kinematic, as in Unity.
		static void Contacts(List<Collider> all)
		{
			int n = all.Count;
			var body = new Rigidbody[n]; var box = new Bounds[n]; var moves = new bool[n];
			for (int i = 0; i < n; i++)
			{
				body[i] = all[i].attachedRigidbody;
				moves[i] = body[i] != null || all[i] is CharacterController;
				box[i] = all[i].bounds;
			}
			(stepped, steppedBounds) = (all, box);
			walls.Clear();
			for (int i = 0; i < n; i++) if (!moves[i] && !all[i].isTrigger) walls.Add(box[i]);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
			{
				if (!moves[i]) continue;
				for (int j = 0; j < n; j++)
				{
					if (i == j || moves[j] && j < i || body[i] != null && (object)body[i] == body[j]) continue;
					bool trigger = all[i].isTrigger || all[j].isTrigger;
					if (!trigger && !(body[i] != null && !body[i].isKinematic) && !(body[j] != null && !body[j].isKinematic)) continue;
					if (box[i].Intersects(box[j])) now.Add((all[i], all[j]));
				}
			}
			foreach (var p in now) Send(p.Item1, p.Item2, touching.Contains(p) ? "Stay" : "Enter");
			foreach (var p in touching) if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed) Send(p.Item1, p.Item2, "Exit");
			touching = now;
		}

		static void Send(Collider a, Collider b, string phase)
		{
			if (a.destroyed || b.destroyed) return;
			if (a.isTrigger || b.isTrigger)
			{
				Message(a.gameObject, "OnTrigger" + phase, b);
				Message(b.gameObject, "OnTrigger" + phase, a);
			}
			else
			{
				Message(a.gameObject, "OnCollision" + phase, new Collision { collider = b });
				Message(b.gameObject, "OnCollision" + phase, new Collision { collider = a });
			}
		}

		static void Message(GameObject g, string method, object arg)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (var mb in g.GetComponents<MonoBehaviour>()) Engine.Call(mb, method, arg);
		}
	}
}
