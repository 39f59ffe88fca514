// Stand-in for Unity's physics (not Unity's code): overlap and ray tests against the enabled
// SphereColliders of active objects, and a Rigidbody that only keeps its angular velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 worldCentre { get { return transform.TransformPoint(center); } }

		internal float worldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public class Rigidbody : Component
	{
		public Vector3 angularVelocity;
		public float maxAngularVelocity = 7f;

		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			// Force and Impulse ignore mass and inertia here, so they act like Acceleration and
			// VelocityChange, unlike Unity, which divides them by the body's inertia tensor.
			float step = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.deltaTime : 1f;
			angularVelocity += transform.rotation * torque * step;
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
		}
	}

	public static class Physics
	{
		static IEnumerable<SphereCollider> Spheres()
		{
			foreach (SphereCollider s in Engine.ActiveComponents<SphereCollider>())
				if (s.enabled) yield return s;
		}

		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius)
		{
			Vector3 axis = end - start;
			foreach (SphereCollider s in Spheres())
			{
				Vector3 c = s.worldCentre;
				float t = axis.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(c - start, axis) / axis.sqrMagnitude) : 0f;
				if ((start + axis * t - c).magnitude <= radius + s.worldRadius) return true;
			}
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (SphereCollider s in Spheres())
			{
				Vector3 oc = ray.origin - s.worldCentre;
				float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - s.worldRadius * s.worldRadius, disc = b * b - c;
				if (disc < 0f) continue;
				float d = -b - Mathf.Sqrt(disc);
				// When the ray starts inside a sphere, the exit point counts as a hit here, unlike
				// Unity, where a raycast never detects a collider that contains its origin.
				if (d < 0f) d = -b + Mathf.Sqrt(disc);
				if (d < 0f || d > maxDistance || (hit && d >= hitInfo.distance)) continue;
				hit = true;
				hitInfo = new RaycastHit { collider = s, distance = d, point = ray.GetPoint(d) };
			}
			return hit;
		}
	}
}
