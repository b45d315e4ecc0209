// Stand-in for Unity 3's physics, reduced to boxes: a non-kinematic Rigidbody falls under gravity and
// moves by its velocity and forces; overlapping colliders get OnTriggerEnter or OnCollisionEnter/Stay;
// Raycast hits the nearest box. No collision response and no joints.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public Vector3 centerOfMass;
		Vector3 _Force;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: _Force += force; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force, ForceMode.Force); }

		// Bodies never sleep here, so there is nothing to wake
		public void WakeUp() { }

		internal void Step(float dt)
		{
			if (!isKinematic)
			{
				velocity += (Physics.gravity + _Force / mass) * dt;
				transform.position += velocity * dt;
			}
			_Force = Vector3.zero;
		}
	}

	// A box of `size` around the object's position (rotation is not taken into account)
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				}
				return null;
			}
		}

		Vector3 Half()
		{
			Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2;
			// Leaves z at zero, so boxes hold points and overlap by x and y alone, whatever their
			// depth; Unity's colliders test all three axes.
			return new Vector3(System.Math.Abs(half.x), System.Math.Abs(half.y));
		}

		static bool Within(Vector3 d, Vector3 half) { return System.Math.Abs(d.x) <= half.x && System.Math.Abs(d.y) <= half.y; }

		internal bool Contains(Vector3 point) { return Within(point - transform.position, Half()); }

		internal bool Overlaps(Collider other) { return Within(other.transform.position - transform.position, Half() + other.Half()); }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public struct SoftJointLimit
	{
		public float limit;
	}

	public class ConfigurableJoint : Component
	{
		public Vector3 anchor;
		public SoftJointLimit linearLimit;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		internal static readonly HashSet<KeyValuePair<Collider, Collider>> Contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		// A ray along z through the point: the nearest box that holds it
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			Collider nearest = Colliders().Where(c => c.Contains(ray.origin)).OrderBy(c => c.transform.position.z).FirstOrDefault();
			// The hit point is the ray's origin, not the point on the box's surface that Unity
			// reports.
			hit = new RaycastHit { collider = nearest, point = ray.origin };
			return nearest != null;
		}

		static Collider[] Colliders()
		{
			return Engine.Components.OfType<Collider>().Where(c => c.gameObject.active).ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.Components.OfType<Rigidbody>().Where(b => b.gameObject.active).ToArray()) body.Step(dt);

			Collider[] colliders = Colliders();
			for (int i = 0; i < colliders.Length; i++)
			{
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((!ra && !rb) || ra == rb) continue;

					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					if (!a.Overlaps(b))
					{
						// Leaving a contact sends nothing here; Unity would send OnTriggerExit or
						// OnCollisionExit.
						Contacts.Remove(pair);
						continue;
					}
					bool entered = Contacts.Add(pair);
					if (a.isTrigger || b.isTrigger)
					{
						if (entered)
						{
							Notify(a, "OnTriggerEnter", b);
							Notify(b, "OnTriggerEnter", a);
						}
					}
					else
					{
						string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
						Notify(a, message, Hit(b, rb, ra));
						Notify(b, message, Hit(a, ra, rb));
					}
				}
			}
		}

		static Collision Hit(Collider other, Rigidbody otherBody, Rigidbody ownBody)
		{
			Vector3 velocity = (otherBody ? otherBody.velocity : Vector3.zero) - (ownBody ? ownBody.velocity : Vector3.zero);
			return new Collision { collider = other, gameObject = otherBody ? otherBody.gameObject : other.gameObject, relativeVelocity = velocity };
		}

		// To the collider's object and, where it is another, to its rigidbody's
		static void Notify(Collider collider, string message, object argument)
		{
			Engine.Send(collider.gameObject, message, argument);
			Rigidbody body = collider.attachedRigidbody;
			if (body && body.gameObject != collider.gameObject) Engine.Send(body.gameObject, message, argument);
		}
	}
}
