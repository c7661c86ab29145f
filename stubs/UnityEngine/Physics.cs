// Stand-in for Unity's physics (the Unity engine, which no registry serves), on axis-aligned boxes:
// raycasts (nearest hit, triggers included, layer mask honoured, a box holding the origin skipped),
// OnTriggerEnter when two boxes begin to overlap and one is a trigger or a CharacterController
// (unless their layers ignore each other), and CharacterController.Move, which stops on solid boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component
	{
		static int count;
		[NonSerialized] internal readonly int id = ++count;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Bounds bounds {
			get {
				// Only the object's own localScale is used, with rotation and parent scale
				// ignored, while Unity's bounds are in world space and follow both.
				Vector3 scale = transform.localScale;
				scale = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
				return new Bounds(transform.position + Vector3.Scale(center, scale), Vector3.Scale(size, scale));
			}
		}
	}

	public class BoxCollider : Collider { }

	/// <summary>A box-shaped controller (the stand-in's own shape: center and size).</summary>
	public class CharacterController : Collider
	{
		const float Skin = 1e-4f;

		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			Bounds own = bounds;
			List<Bounds> solids = new List<Bounds>();
			foreach (Collider c in Physics.Colliders())
				if (c is BoxCollider && !c.isTrigger && !IsOwn(c.transform) && !Physics.GetIgnoreLayerCollision(gameObject.layer, c.gameObject.layer))
					solids.Add(c.bounds);
			// Only x and y are moved and motion.z is dropped, while Unity's controller moves on
			// all three axes.
			for (int axis = 0; axis < 2; axis++) {
				float d = motion[axis];
				if (d == 0) continue;
				bool hit = false;
				foreach (Bounds s in solids) {
					if (!Physics.Overlap(own, s, 1 - axis) || !Physics.Overlap(own, s, 2)) continue;
					if (d > 0 && own.max[axis] <= s.min[axis] + Skin && own.max[axis] + d > s.min[axis]) { d = s.min[axis] - own.max[axis]; hit = true; }
					if (d < 0 && own.min[axis] >= s.max[axis] - Skin && own.min[axis] + d < s.max[axis]) { d = s.max[axis] - own.min[axis]; hit = true; }
				}
				if (hit) flags |= axis == 0 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				Vector3 step = Vector3.zero;
				step[axis] = d;
				transform.position += step;
				own.center += step;
			}
			return flags;
		}

		bool IsOwn(Transform t)
		{
			for (; t != null; t = t.parent)
				if (t == transform) return true;
			return false;
		}
	}

	public static class Physics
	{
		static readonly bool[,] ignored = new bool[32, 32];
		static HashSet<long> touching = new HashSet<long>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored[layer1, layer2]; }

		internal static void Reset()
		{
			Array.Clear(ignored);
			touching.Clear();
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && !c.destroyed) found.Add(col);
			return found;
		}

		internal static bool Overlap(Bounds a, Bounds b, int axis)
		{
			return a.min[axis] < b.max[axis] - 1e-4f && a.max[axis] > b.min[axis] + 1e-4f;
		}

		/// <summary>
		/// The default mask here takes every layer, while Unity's default leaves out the Ignore
		/// Raycast layer.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = -1)
		{
			return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = -1)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float near = 0, far = float.PositiveInfinity;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++) {
					float o = origin[axis], d = direction[axis], min = b.min[axis], max = b.max[axis];
					inside &= o > min && o < max;
					if (Math.Abs(d) < 1e-9f) { miss = o < min || o > max; continue; }
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || inside || near > far || near > best) continue;
				best = near;
				hit = new RaycastHit { point = origin + direction * near, collider = c };
			}
			return hit.collider != null;
		}

		/// <summary>The physics step of the frame loop: OnTriggerEnter to both of each pair that begins to overlap.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// No Rigidbody is needed here, and a CharacterController that overlaps a solid
					// box also gets OnTriggerEnter, while Unity sends trigger messages only where
					// one collider is a trigger.
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger || a is CharacterController || b is CharacterController)) continue;
					if (ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					Bounds ba = a.bounds, bb = b.bounds;
					if (!Overlap(ba, bb, 0) || !Overlap(ba, bb, 1) || !Overlap(ba, bb, 2)) continue;
					long key = (long)Math.Min(a.id, b.id) << 32 | (long)Math.Max(a.id, b.id);
					now.Add(key);
					if (!touching.Contains(key)) entered.Add(new[] { a, b });
				}
			touching = now;
			// Only OnTriggerEnter is ever sent here, while Unity also sends OnTriggerStay and
			// OnTriggerExit.
			foreach (Collider[] pair in entered)
				for (int k = 0; k < 2; k++)
					if (pair[k] && pair[1 - k] && pair[k].gameObject.activeInHierarchy)
						pair[k].gameObject.SendMessage("OnTriggerEnter", pair[1 - k]);
		}
	}
}
