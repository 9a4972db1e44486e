// Stand-in for the engine's Transform (UnityEngine): local and world position, rotation and scale
// under a parent, Rotate and RotateAround.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The world pose stays where it was, as the engine does.
				Vector3 p = position;
				Quaternion r = rotation;
				if (!(parentTransform is null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null)) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		Vector3 lossyScale { get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get
			{
				if (parentTransform is null) return localPosition;
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (parentTransform is null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 angles) { Rotate(angles.x, angles.y, angles.z); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
