// Stand-in for the Unity engine: 2D physics reduced to circles. Bodies move by their velocity;
// overlaps send the trigger and collision messages; queries answer from the same circles.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collision2D {
		public Collider2D collider;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		static bool[,] ignored = new bool[32, 32];
		static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
		}

		static IEnumerable<CircleCollider2D> InMask(int layerMask) {
			return SceneManager.Live<CircleCollider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) {
			return InMask(layerMask).Where(c => Vector2.Distance(point, c.transform.position) <= radius + c.radius).ToArray();
		}

		// Hits along the segment, nearest first.
		public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask) {
			float length = Vector2.Distance(start, end);
			Vector2 dir = length > 0 ? (end - start) / length : Vector2.zero;
			var hits = new List<(float, RaycastHit2D)>();
			foreach (CircleCollider2D c in InMask(layerMask)) {
				Vector2 toCentre = (Vector2)c.transform.position - start;
				float along = toCentre.x * dir.x + toCentre.y * dir.y;
				float inside = c.radius * c.radius - (toCentre.magnitude * toCentre.magnitude - along * along);
				if (inside < 0 || along - Mathf.Sqrt(inside) > length || along + Mathf.Sqrt(inside) < 0)
					continue;
				RaycastHit2D hit;
				hit.collider = c;
				hits.Add((System.Math.Max(0, along - Mathf.Sqrt(inside)), hit));
			}
			return hits.OrderBy(h => h.Item1).Select(h => h.Item2).ToArray();
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
			return LinecastAll(start, end, layerMask).FirstOrDefault();
		}

		// Moves the bodies, then sends enter messages for new overlaps and exit messages for ended
		// trigger overlaps, for pairs with a body on at least one side.
		internal static void Step() {
			foreach (Rigidbody2D body in SceneManager.Live<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			List<CircleCollider2D> colliders = SceneManager.Live<CircleCollider2D>().ToList();
			List<bool> bodies = colliders.Select(c => c.rigidbody2D != null).ToList();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					CircleCollider2D a = colliders[i], b = colliders[j];
					if ((bodies[i] || bodies[j]) && !ignored[a.gameObject.layer, b.gameObject.layer]
						&& Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			}
			foreach ((CircleCollider2D a, CircleCollider2D b) in now) {
				if (touching.Contains((a, b)))
					continue;
				if (a.isTrigger || b.isTrigger) {
					Send(a, "OnTriggerEnter2D", b);
					Send(b, "OnTriggerEnter2D", a);
				} else {
					Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
					Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
				}
			}
			foreach ((CircleCollider2D a, CircleCollider2D b) in touching) {
				if (!now.Contains((a, b)) && a != null && b != null && (a.isTrigger || b.isTrigger)) {
					Send(a, "OnTriggerExit2D", b);
					Send(b, "OnTriggerExit2D", a);
				}
			}
			touching = now;
		}

		static void Send(Collider2D to, string message, object arg) {
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
				b.Send(message, arg);
		}
	}
}
