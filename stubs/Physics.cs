// Stand-in for Unity's physics: box colliders (3D and 2D), rigidbodies, trigger messages and
// Physics.Raycast. Boxes are axis-aligned: the object's position and lossyScale times the size.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		internal virtual Vector3 Size { get { return Vector3.one; } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }

		internal (Vector3 min, Vector3 max) Box()
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, Size), c = transform.position + Vector3.Scale(transform.lossyScale, Center);
			Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
			return (c - half, c + half);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
		internal override Vector3 Center { get { return center; } }
	}

	/// <summary>A 2D collider is a unit box in x and y.</summary>
	public class Collider2D : Collider { }

	public class PolygonCollider2D : Collider2D { }

	/// <summary>
	/// This Rigidbody is empty: no gravity, velocity or physics step moves its object, unlike
	/// Unity, where a non-kinematic body falls and is moved by the simulation.
	/// </summary>
	public class Rigidbody : Component { }

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// The velocity is only stored and never applied to the position, whereas Unity's 2D
		/// physics moves the body by it each step.
		/// </summary>
		public Vector2 velocity;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		static IEnumerable<Collider> Active(bool flat)
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>())
				.Where(c => c.enabled && !c.destroyed && c is Collider2D == flat).ToList();
		}

		/// <summary>The nearest 3D collider that the ray enters within maxDistance; one that holds
		/// the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Active(false))
			{
				var (min, max) = c.Box();
				float enter = 0, exit = maxDistance;
				bool inside = true;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3 && enter <= exit; i++)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) inside = false;
					if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) enter = exit + 1; continue; }
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (!inside && enter <= exit && enter < hitInfo.distance)
					hitInfo = new RaycastHit { transform = c.transform, collider = c, distance = enter };
			}
			return hitInfo.collider != null;
		}

		/// <summary>A box scaled to nothing touches nothing.</summary>
		static bool Empty(Vector3 min, Vector3 max, bool flat) { return min.x == max.x || min.y == max.y || !flat && min.z == max.z; }

		static bool Overlap(Collider a, Collider b)
		{
			var (amin, amax) = a.Box();
			var (bmin, bmax) = b.Box();
			bool flat = a is Collider2D;
			if (Empty(amin, amax, flat) || Empty(bmin, bmax, flat)) return false;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y
				&& (flat || amin.z <= bmax.z && bmin.z <= amax.z);
		}

		/// <summary>Enter, stay and exit messages for overlapping pairs of one kind, one of them a
		/// trigger, sent to the scripts of both objects.</summary>
		internal static void Triggers(HashSet<(Component, Component)> touching)
		{
			var now = new HashSet<(Component, Component)>();
			foreach (bool flat in new[] { false, true })
			{
				List<Collider> all = Active(flat).ToList();
				for (int i = 0; i < all.Count; i++)
					for (int j = i + 1; j < all.Count; j++)
						if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
							now.Add((all[i], all[j]));
			}
			foreach (var pair in now)
				Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				Message(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Message((Component a, Component b) pair, string message)
		{
			if (pair.a is Collider2D) message += "2D";
			foreach (var (me, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
				foreach (MonoBehaviour s in me.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (!me.destroyed && !other.destroyed && me.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy && s.enabled)
						Engine.Send(s, message, other);
		}
	}
}
