// Stand-in for the Unity engine's physics on boxes: box colliders, rigidbodies, ray casts, box
// checks and trigger messages. A box is taken as the axis-aligned bounds of its turned extents,
// which is exact for quarter turns; boxes that only touch, within 1e-4, do not overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody> (); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 worldCenter { get { return transform.TransformPoint (center); } }

		internal Vector3 worldExtents { get { return Physics.Extents (transform.rotation, Vector3.Scale (transform.lossyScale, size) / 2f); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		/// <summary>
		/// Moves at once; Unity's MovePosition takes effect at the next physics step.
		/// </summary>
		public void MovePosition (Vector3 position)
		{
			transform.position = position;
		}

		public void MoveRotation (Quaternion rot)
		{
			transform.rotation = rot;
		}
	}

	public struct Ray
	{
		Vector3 _direction;
		public Vector3 origin;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> __triggerPairs = new HashSet<(BoxCollider, BoxCollider)> ();

		internal static Vector3 Extents (Quaternion rotation, Vector3 halfExtents)
		{
			Vector3 x = rotation * new Vector3 (halfExtents.x, 0f, 0f), y = rotation * new Vector3 (0f, halfExtents.y, 0f), z = rotation * new Vector3 (0f, 0f, halfExtents.z);
			return new Vector3 (Mathf.Abs (x.x) + Mathf.Abs (y.x) + Mathf.Abs (z.x), Mathf.Abs (x.y) + Mathf.Abs (y.y) + Mathf.Abs (z.y), Mathf.Abs (x.z) + Mathf.Abs (y.z) + Mathf.Abs (z.z));
		}

		static IEnumerable<BoxCollider> Colliders (int layerMask)
		{
			return Engine.__objects.Where (o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).SelectMany (o => o._components.OfType<BoxCollider> ()).Where (c => c.enabled).ToList ();
		}

		static bool Overlaps (Vector3 centerA, Vector3 extentsA, Vector3 centerB, Vector3 extentsB)
		{
			for (int i = 0; i < 3; i++)
				if (Mathf.Abs (centerA [i] - centerB [i]) >= extentsA [i] + extentsB [i] - 1e-4f)
					return false;
			return true;
		}

		/// <summary>
		/// The nearest box that the ray enters in front of its origin.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (BoxCollider box in Colliders (layerMask)) {
				Vector3 center = box.worldCenter, extents = box.worldExtents;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float origin = ray.origin [i], direction = ray.direction [i], low = center [i] - extents [i], high = center [i] + extents [i];
					if (Mathf.Abs (direction) < 1e-9f) {
						if (origin < low || origin > high)
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
					near = Mathf.Max (near, Mathf.Min (t1, t2));
					far = Mathf.Min (far, Mathf.Max (t1, t2));
				}
				if (near >= 0f && near <= far && near <= hitInfo.distance)
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = box };
			}
			return hitInfo.collider != null;
		}

		public static bool CheckBox (Vector3 center, Vector3 halfExtents, Quaternion orientation, int layermask)
		{
			return OverlapBox (center, halfExtents, orientation, layermask).Length > 0;
		}

		public static Collider[] OverlapBox (Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
		{
			Vector3 extents = Extents (orientation, halfExtents);
			return Colliders (layerMask).Where (c => Overlaps (center, extents, c.worldCenter, c.worldExtents)).ToArray ();
		}

		/// <summary>
		/// Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to the behaviours on each trigger's
		/// object, for every other collider that overlaps it and is not under the same rigidbody.
		/// </summary>
		internal static void SendTriggerMessages ()
		{
			List<BoxCollider> colliders = Colliders (~0).ToList ();
			HashSet<(BoxCollider, BoxCollider)> pairs = new HashSet<(BoxCollider, BoxCollider)> ();
			foreach (BoxCollider trigger in colliders.Where (c => c.isTrigger))
				foreach (BoxCollider other in colliders)
					if (other != trigger && other.attachedRigidbody != trigger.attachedRigidbody && Overlaps (trigger.worldCenter, trigger.worldExtents, other.worldCenter, other.worldExtents)) {
						pairs.Add ((trigger, other));
						Send (trigger, __triggerPairs.Contains ((trigger, other)) ? "OnTriggerStay" : "OnTriggerEnter", other);
					}
			foreach ((BoxCollider trigger, BoxCollider other) in __triggerPairs.Where (p => !pairs.Contains (p) && p.Item1))
				Send (trigger, "OnTriggerExit", other);
			__triggerPairs = pairs;
		}

		static void Send (Collider trigger, string message, Collider other)
		{
			// Only the trigger's own object gets the message; Unity also sends it to the other
			// collider's object.
			foreach (MonoBehaviour behaviour in trigger.gameObject._components.OfType<MonoBehaviour> ().ToList ())
				Engine.SendMessage (behaviour, message, other);
		}
	}
}
