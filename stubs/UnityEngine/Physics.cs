// Stand-in for Unity's physics: not Unity. Colliders are taken as world-space boxes, a turned box
// as the box around it (as Unity's bounds are). After each physics step a new overlap of colliders
// of different roots sends the Enter message, its end the Exit message, to each collider's object
// and to its root.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
		public bool enabled { get => on; set => on = value; }
		internal bool Live => on && !destroyed && gameObject.activeInHierarchy;
		internal virtual (Vector3 center, Vector3 half) Box() => (transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		internal override (Vector3, Vector3) Box() {
			Quaternion r = transform.rotation;
			Vector3 h = size / 2;
			return (transform.position + r * center, Abs(r * new Vector3(h.x, 0, 0)) + Abs(r * new Vector3(0, h.y, 0)) + Abs(r * new Vector3(0, 0, h.z)));
		}

		static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		internal override (Vector3, Vector3) Box() => (transform.position + transform.rotation * center, Vector3.one * radius);
	}

	public class CapsuleCollider : Collider {
		public float radius = 0.5f, height = 2;
		/// <summary>
		/// The capsule is taken upright at the transform's position with no center offset and no
		/// turn, though Unity's CapsuleCollider has a center and a direction.
		/// </summary>
		internal override (Vector3, Vector3) Box() => (transform.position, new Vector3(radius, Math.Max(height / 2, radius), radius));
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() =>
			Engine.objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => {
				(Vector3 center, Vector3 half) = c.Box();
				float dx = Math.Max(Math.Abs(position.x - center.x) - half.x, 0);
				float dy = Math.Max(Math.Abs(position.y - center.y) - half.y, 0);
				float dz = Math.Max(Math.Abs(position.z - center.z) - half.z, 0);
				return dx * dx + dy * dy + dz * dz <= radius * radius;
			}).ToArray();

		internal static void Step() {
			List<Collider> live = Colliders();
			var boxes = live.Select(c => c.Box()).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var events = new List<(Collider, Collider, bool)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					if (live[i].transform.root == live[j].transform.root || !Overlap(boxes[i], boxes[j])) continue;
					now.Add((live[i], live[j]));
					if (!contacts.Contains((live[i], live[j]))) events.Add((live[i], live[j], true));
				}
			foreach ((Collider a, Collider b) in contacts)
				if (!now.Contains((a, b)) && a.Live && b.Live) events.Add((a, b, false));
			contacts = now;
			foreach ((Collider a, Collider b, bool enter) in events) {
				Contact(a, b, enter);
				Contact(b, a, enter);
			}
		}

		static bool Overlap((Vector3 c, Vector3 h) a, (Vector3 c, Vector3 h) b) =>
			Math.Abs(a.c.x - b.c.x) < a.h.x + b.h.x && Math.Abs(a.c.y - b.c.y) < a.h.y + b.h.y && Math.Abs(a.c.z - b.c.z) < a.h.z + b.h.z;

		static void Contact(Collider self, Collider other, bool enter) {
			// Messages are sent for any overlapping pair of colliders on different roots; Unity
			// sends them only when a Rigidbody takes part.
			bool trigger = self.isTrigger || other.isTrigger;
			string message = "On" + (trigger ? "Trigger" : "Collision") + (enter ? "Enter" : "Exit");
			object arg = trigger ? other : new Collision { gameObject = other.gameObject, collider = other };
			Engine.Send(self.gameObject, message, arg);
			GameObject root = self.transform.root.gameObject;
			if (root != self.gameObject) Engine.Send(root, message, arg);
		}
	}
}
