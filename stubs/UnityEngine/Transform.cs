// A plain stand-in for the Unity engine's Transform, written for this project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Quaternion rotationValue = Quaternion.identity;
		Vector3? eulerHint = Vector3.zero;
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();

		public Quaternion localRotation
		{
			get { return rotationValue; }
			set { rotationValue = value; eulerHint = null; }
		}

		public Vector3 localEulerAngles
		{
			get { return eulerHint ?? rotationValue.eulerAngles; }
			set { rotationValue = Quaternion.Euler(value); eulerHint = value; }
		}

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentValue != null) parentValue.children.Remove(this);
				parentValue = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				if (!(worldRotation.x == rotation.x && worldRotation.y == rotation.y && worldRotation.z == rotation.z && worldRotation.w == rotation.w))
					rotation = worldRotation;
			}
		}

		/// <summary>
		/// Internal in this stub; Unity exposes lossyScale as a public read-only property.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPosition); }
			set
			{
				if (parentValue == null) { localPosition = value; return; }
				Vector3 local = Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position);
				Vector3 s = parentValue.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? rotationValue : parentValue.rotation * rotationValue; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return parentValue == null ? localEulerAngles : rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
					if (next == null && child.gameObject.name == part && !child.destroyed) next = child;
				if (next == null) return null;
				current = next;
			}
			return current;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
