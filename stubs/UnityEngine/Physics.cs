// Stand-in for the Unity engine's physics: there is no physics engine. Rigidbody forces are
// integrated on each fixed step, and rays are tested against the colliders' bounds. The contacts
// themselves are the host's to deliver (Engine.Trigger, Engine.Collide).
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public RigidbodyConstraints constraints;
		Vector3 force, acceleration;

		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Acceleration) acceleration += f;
			else force += f;
		}

		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

		public void MoveRotation(Quaternion rot) => rotation = rot;

		internal void Step(float dt)
		{
			// Drag, angular velocity and constraints are not applied here, whereas Unity damps
			// velocity by drag on each step.
			velocity += (force / mass + acceleration + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt;
			force = acceleration = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		/// <summary>
		/// The box bounds here ignore rotation and any parent's scale. Unity's world bounds account
		/// for both.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.position + center, Vector3.Scale(size, transform.localScale));
	}

	public class Collision
	{
		internal Collision(Collider collider, Vector3 relativeVelocity)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}

		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Vector3 relativeVelocity { get; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
			=> SphereCast(origin, 0, direction, out hit, maxDistance);

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

		/// <summary>The nearest active, enabled collider whose bounds, grown by the radius, the ray meets; as in Unity, one that holds the origin is not hit.</summary>
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			direction = direction.normalized;
			foreach (var o in Engine.Active())
				foreach (var c in o.components)
					if (c is Collider col && col.enabled)
					{
						var b = col.bounds;
						var min = b.min - Vector3.one * radius;
						var max = b.max + Vector3.one * radius;
						float near = 0, far = maxDistance;
						bool inside = true;
						for (int i = 0; i < 3 && near <= far; i++)
						{
							inside &= origin[i] > min[i] && origin[i] < max[i];
							if (Math.Abs(direction[i]) < 1e-9f)
							{
								if (origin[i] < min[i] || origin[i] > max[i]) near = float.MaxValue;
								continue;
							}
							var t1 = (min[i] - origin[i]) / direction[i];
							var t2 = (max[i] - origin[i]) / direction[i];
							near = Math.Max(near, Math.Min(t1, t2));
							far = Math.Min(far, Math.Max(t1, t2));
						}
						if (inside || near > far || (hit.collider != null && near >= hit.distance)) continue;
						var p = origin + direction * near;
						hit = new RaycastHit
						{
							collider = col,
							distance = near,
							point = new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z))
						};
					}
			return hit.collider != null;
		}
	}

	public enum ForceMode { Force, Acceleration }

	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }
}
