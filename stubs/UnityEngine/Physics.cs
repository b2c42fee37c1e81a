// Stand-in for Unity's physics: colliders with axis-aligned bounds from their size, centre or radius
// and transform, a rigidbody that integrates velocity and forces under its constraints, collisions
// with a contact at the overlap, and raycasts against the same bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		public bool isTrigger;
		// A collider switched off leaves the physics scene: switched on again, it meets what it
		// overlaps anew.
		public bool enabled { get { return isEnabled; } set { if (!value) World.ForgetContacts(this); isEnabled = value; } }
		internal override bool EnabledForMessages { get { return isEnabled; } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		/// <summary>
		/// Only a zero-size box at the transform's position, so a collider of this base type is hit
		/// by raycasts only at that point.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
			Vector3 ext = new Vector3(
				Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y + Math.Abs(az.x) * half.z,
				Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y + Math.Abs(az.y) * half.z,
				Math.Abs(ax.z) * half.x + Math.Abs(ay.z) * half.y + Math.Abs(az.z) * half.z);
			return new Bounds(transform.TransformPoint(center), ext * 2f);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return WorldBox(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}

	public class MeshCollider : Collider
	{
		/// <summary>
		/// Always a unit box under the transform, not the bounds of a mesh as in Unity.
		/// </summary>
		public override Bounds bounds { get { return WorldBox(Vector3.zero, Vector3.one); } }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }

		/// <summary>
		/// Rotation is never integrated: angularVelocity and the FreezeRotation flags have no
		/// effect, and no drag slows the body, unlike Unity.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			if (velocity != Vector3.zero) transform.position += velocity * dt;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public ContactPoint[] contacts { get; private set; }

		// The contact as the receiver sees it: at the middle of the overlap, its normal pointing
		// from the other collider toward this one.
		internal Collision(Collider self, Collider other)
		{
			collider = other;
			Bounds a = self.bounds, b = other.bounds;
			Vector3 lo = new Vector3(Math.Max(a.min.x, b.min.x), Math.Max(a.min.y, b.min.y), Math.Max(a.min.z, b.min.z));
			Vector3 hi = new Vector3(Math.Min(a.max.x, b.max.x), Math.Min(a.max.y, b.max.y), Math.Min(a.max.z, b.max.z));
			Vector3 n = a.center - b.center;
			// The normal comes from the two bounds' centres with its z part dropped, not from the
			// shapes' surfaces as in Unity.
			n.z = 0;
			if (n.sqrMagnitude < 1e-8f) n = Vector3.up;
			contacts = new[] { new ContactPoint { point = (lo + hi) * 0.5f, normal = n.normalized } };
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in World.ActiveObjects().SelectMany(g => g.GetComponents<Collider>()))
			{
				if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				float d;
				if (c.bounds.IntersectRay(ray, out d) && d <= distance && d < best)
				{
					best = d;
					// The normal is the reverse of the ray's direction, not the surface normal of
					// the collider that was hit as in Unity.
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
				}
			}
			return hit.collider != null;
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Tile", "Cloud", "Tutorial", "Background" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}
}
