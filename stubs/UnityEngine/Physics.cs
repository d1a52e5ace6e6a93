// Stand-in for Unity's physics, kept plain: Rigidbodies fall under gravity and move by their
// velocity; contacts are overlaps of axis-aligned boxes around the colliders. A trigger overlap
// sends OnTriggerEnter (then OnTriggerStay); a moving body that would enter a solid collider stops
// there and both sides get OnCollisionEnter. A FixedJoint sends OnJointBreak(breakForce) to its
// object when another object's Rigidbody first touches it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		internal bool moveRequested;
		internal Vector3 moveTarget, force;

		public void MovePosition(Vector3 position)
		{
			moveRequested = true;
			moveTarget = position;
		}

		public void AddForce(float x, float y, float z) { force = force + new Vector3(x, y, z); }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		/// <summary>
		/// A collider with no override, a MeshCollider among them, gets a fixed box 0.2 units wide
		/// before scaling here, unlike Unity, which shapes a MeshCollider from its mesh.
		/// </summary>
		internal virtual Vector3 Extents { get { return new Vector3(0.1f, 0.1f, 0.1f); } }
		internal virtual Vector3 Center { get { return new Vector3(0f, 0f, 0f); } }

		internal void Bounds(Vector3 at, out Vector3 min, out Vector3 max)
		{
			Vector3 c = at + transform.rotation * transform.Scaled(Center);
			// The box keeps the world axes here: rotation moves the centre but never turns the
			// extents, unlike Unity's colliders, which turn with their object.
			Vector3 e = transform.Scaled(Extents);
			e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
			min = c - e;
			max = c + e;
		}

		internal bool Overlaps(Vector3 at, Collider other)
		{
			Vector3 aMin, aMax, bMin, bMax;
			Bounds(at, out aMin, out aMax);
			other.Bounds(other.transform.position, out bMin, out bMax);
			return aMin.x < bMax.x && aMax.x > bMin.x && aMin.y < bMax.y && aMax.y > bMin.y && aMin.z < bMax.z && aMax.z > bMin.z;
		}

		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Vector3 Extents { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 Extents { get { return new Vector3(radius, Math.Max(height * 0.5f, radius), radius); } }
		internal override Vector3 Center { get { return center; } }
	}

	public class MeshCollider : Collider
	{
		public bool convex { get; set; }
	}

	public class FixedJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
	}

	static class Physics
	{
		const float gravity = -9.81f;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> blocked = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			touching = new HashSet<(Collider, Collider)>();
			blocked = new HashSet<(Collider, Collider)>();
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in Engine.Live())
				foreach (Component c in g.components)
					if (c is Collider && !c.destroyed) list.Add((Collider)c);
			return list;
		}

		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> nowBlocked = new HashSet<(Collider, Collider)>();
			foreach (GameObject g in Engine.Live())
			{
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null) Move(body, dt, colliders, nowBlocked);
			}
			foreach ((Collider, Collider) pair in nowBlocked)
				if (!blocked.Contains(pair))
				{
					Send(pair.Item1, "OnCollisionEnter", new Collision { gameObject = pair.Item2.gameObject });
					Send(pair.Item2, "OnCollisionEnter", new Collision { gameObject = pair.Item1.gameObject });
					Touched(pair.Item1, pair.Item2);
					Touched(pair.Item2, pair.Item1);
				}
			// Pairs that stay blocked or come apart get no message here, unlike Unity, which sends
			// OnCollisionStay and OnCollisionExit.
			blocked = nowBlocked;

			HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
			{
				Rigidbody body = a.Body;
				if (body == null) continue;
				foreach (Collider b in colliders)
				{
					if (!(a.isTrigger || b.isTrigger) || b.Body == body || nowTouching.Contains((b, a))) continue;
					if (!a.Overlaps(a.transform.position, b)) continue;
					nowTouching.Add((a, b));
					string message = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnTriggerStay" : "OnTriggerEnter";
					Send(a, message, b);
					Send(b, message, a);
					if (message != "OnTriggerEnter") continue;
					Touched(a, b);
					Touched(b, a);
				}
			}
			// No OnTriggerExit is sent when a pair stops overlapping, unlike Unity.
			touching = nowTouching;
		}

		static void Move(Rigidbody body, float dt, List<Collider> colliders, HashSet<(Collider, Collider)> nowBlocked)
		{
			Transform t = body.transform;
			Vector3 from = t.position;
			Vector3 to;
			if (body.moveRequested)
			{
				to = body.moveTarget;
			}
			else
			{
				if (body.isKinematic) return;
				Vector3 v = body.velocity;
				if (body.useGravity) v.y += gravity * dt;
				v = v + body.force * (dt / body.mass);
				v = v * Math.Max(0f, 1f - body.drag * dt);
				if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
				if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
				body.velocity = v;
				to = from + v * dt;
			}
			body.moveRequested = false;
			body.force = new Vector3(0f, 0f, 0f);
			if (body.isKinematic)
			{
				t.position = to;
				return;
			}
			List<(Collider, Collider)> hits = NewOverlaps(body, from, to, colliders);
			if (hits.Count == 0)
			{
				t.position = to;
				return;
			}
			// Stops at the point of contact.
			float free = 0f, hit = 1f;
			for (int i = 0; i < 12; i++)
			{
				float mid = (free + hit) * 0.5f;
				if (NewOverlaps(body, from, from + (to - from) * mid, colliders).Count == 0) free = mid;
				else hit = mid;
			}
			t.position = from + (to - from) * free;
			body.velocity = new Vector3(0f, 0f, 0f);
			foreach ((Collider, Collider) pair in hits) nowBlocked.Add(pair);
		}

		// The solid colliders the body's own would newly overlap if it moved from one point to another.
		static List<(Collider, Collider)> NewOverlaps(Rigidbody body, Vector3 from, Vector3 to, List<Collider> colliders)
		{
			List<(Collider, Collider)> hits = new List<(Collider, Collider)>();
			foreach (Collider own in colliders)
			{
				if (own.isTrigger || own.Body != body) continue;
				Vector3 ownNow = own.transform.position;
				Vector3 ownAt = to + (ownNow - from);
				foreach (Collider other in colliders)
					if (!other.isTrigger && other.Body != body && own.Overlaps(ownAt, other) && !own.Overlaps(ownNow, other))
						hits.Add((own, other));
			}
			return hits;
		}

		static void Touched(Collider target, Collider other)
		{
			FixedJoint joint = target.gameObject.GetComponent<FixedJoint>();
			Rigidbody body = other.Body;
			// The breakForce is passed on but never compared, and the joint stays in place, unlike
			// Unity, where a joint breaks only when the force exceeds its breakForce and is then
			// removed.
			if (joint != null && body != null && body.gameObject != target.gameObject) Send(target, "OnJointBreak", joint.breakForce);
		}

		static void Send(Collider target, string message, object argument)
		{
			// Only live behaviours get the message here, whereas Unity also sends collision and
			// trigger messages to disabled MonoBehaviours.
			foreach (MonoBehaviour m in target.gameObject.Behaviours())
				if (m.Live) m.Call(message, argument);
		}
	}
}
