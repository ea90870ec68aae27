// Stands in for the Unity engine: sphere colliders, the character controller, rigidbodies, the
// physics step with its messages, and the queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	/// <summary>A sphere of radius around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;

		internal bool Touches(Collider other)
		{
			return Vector3.Distance(transform.position, other.transform.position) <= radius + other.radius;
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2;
		public bool isGrounded { get; private set; }

		/// <summary>
		/// Moves by motion, landing on the active terrain when it comes down onto it from above
		/// within its bounds, and tells the scripts of each solid collider that it then touches.
		/// </summary>
		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position;
			Vector3 to = from + motion;
			isGrounded = false;
			Terrain ground = Terrain.activeTerrain;
			if (ground != null)
			{
				Vector3 corner = ground.transform.position;
				bool over = to.x >= corner.x && to.x <= corner.x + ground.size.x && to.z >= corner.z && to.z <= corner.z + ground.size.z;
				float half = height / 2;
				if (over && from.y - half >= corner.y - 0.01f && to.y - half <= corner.y)
				{
					to.y = corner.y + half;
					isGrounded = true;
				}
			}
			transform.position = to;
			foreach (Collider c in Physics.Colliders(Engine.Objects()))
			{
				if (!c.isTrigger && c.gameObject != gameObject && Touches(c))
					Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject, collider = c });
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool freezeRotation;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force / mass;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>Pairs touching at the last step: trigger pairs (mover, trigger) and collision pairs.</summary>
		internal static HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();

		internal static List<Collider> Colliders(List<GameObject> objects)
		{
			return objects.SelectMany(go => go.components.OfType<Collider>()).ToList();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders(Engine.Objects()).Where(c => Vector3.Distance(c.transform.position, position) <= c.radius + radius).ToArray();
		}

		/// <summary>The nearest sphere along the ray within distance; one that holds the origin is left out.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			Vector3 d = direction.normalized;
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders(Engine.Objects()))
			{
				Vector3 toOrigin = origin - c.transform.position;
				float outside = Vector3.Dot(toOrigin, toOrigin) - c.radius * c.radius;
				if (outside <= 0)
					continue;
				float b = Vector3.Dot(toOrigin, d);
				float disc = b * b - outside;
				if (disc < 0)
					continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0 || t > distance || t >= hitInfo.distance)
					continue;
				hitInfo.collider = c;
				hitInfo.distance = t;
				hitInfo.point = origin + d * t;
				hitInfo.normal = (hitInfo.point - c.transform.position).normalized;
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Moves the rigidbodies, then sends OnTriggerEnter/OnTriggerExit for a controller's or
		/// rigidbody's sphere against triggers, and OnCollisionEnter for a rigidbody's sphere
		/// against solid colliders, to both sides.
		/// </summary>
		internal static void Step(List<GameObject> objects)
		{
			foreach (Rigidbody body in objects.SelectMany(go => go.components.OfType<Rigidbody>()))
			{
				if (body.useGravity)
					body.velocity += gravity * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}

			List<Collider> colliders = Colliders(objects);
			HashSet<(Collider, Collider, bool)> now = new HashSet<(Collider, Collider, bool)>();
			foreach (Collider mover in colliders)
			{
				bool isBody = !(mover is CharacterController) && mover.rigidbody != null;
				if (mover.isTrigger || !(isBody || mover is CharacterController))
					continue;
				foreach (Collider other in colliders)
				{
					if (other.gameObject == mover.gameObject || !mover.Touches(other))
						continue;
					if (other.isTrigger)
						now.Add((mover, other, true));
					else if (isBody && !now.Contains((other, mover, false)))
						now.Add((mover, other, false));
				}
			}

			foreach ((Collider a, Collider b, bool trigger) in now.Where(p => !contacts.Contains(p)).ToList())
			{
				if (trigger)
				{
					Engine.Send(a.gameObject, "OnTriggerEnter", b);
					Engine.Send(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
					Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
				}
			}
			foreach ((Collider a, Collider b, bool trigger) in contacts.Where(p => p.Item3 && !now.Contains(p)).ToList())
			{
				if (a == null || b == null)
					continue;
				Engine.Send(a.gameObject, "OnTriggerExit", b);
				Engine.Send(b.gameObject, "OnTriggerExit", a);
			}
			contacts = now;
		}
	}
}
