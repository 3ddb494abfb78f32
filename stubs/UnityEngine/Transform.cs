// Stand-in for the Unity engine's Transform and RectTransform: a real parent/child hierarchy with
// local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> _children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } }

		/// <summary>
		/// With worldPositionStays only world position and rotation are kept and localScale is left
		/// as is, whereas Unity also adjusts the local scale to keep the world scale.
		/// </summary>
		public void SetParent (Transform parent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			if (_parent != null)
				_parent._children.Remove (this);
			_parent = parent;
			if (parent != null)
				parent._children.Add (this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint (localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); } }

		public int childCount { get { return _children.Count; } }

		public Transform GetChild (int index)
		{
			return _children [index];
		}

		public Vector3 TransformPoint (Vector3 position)
		{
			Vector3 point = localPosition + localRotation * Vector3.Scale (localScale, position);
			return _parent == null ? point : _parent.TransformPoint (point);
		}

		public Vector3 InverseTransformPoint (Vector3 position)
		{
			Vector3 point = Quaternion.Inverse (localRotation) * ((_parent == null ? position : _parent.InverseTransformPoint (position)) - localPosition);
			return new Vector3 (point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
		}

		public void LookAt (Transform target)
		{
			Vector3 forward = (target.position - position).normalized;
			rotation = Quaternion.Euler (-Mathf.Asin (forward.y) * Mathf.Rad2Deg, Mathf.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg, 0f);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Just the x and y of localPosition here; in Unity it is measured from the anchors.
		/// </summary>
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}
}
