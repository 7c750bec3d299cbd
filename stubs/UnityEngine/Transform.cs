// Stand-in for the Unity engine (not Unity's code): the transform hierarchy. World position and
// rotation compose through the parents; scale does not.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentT ? parentT.position + parentT.rotation * localPosition : localPosition; }
			set { localPosition = parentT ? Quaternion.Inverse(parentT.rotation) * (value - parentT.position) : value; }
		}

		public Quaternion rotation {
			get { return parentT ? parentT.rotation * localRotation : localRotation; }
			set { localRotation = parentT ? Quaternion.Inverse(parentT.rotation) * value : value; }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentT) parentT.children.Remove(this);
			parentT = newParent;
			if (newParent) newParent.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}
	}

	/// <summary>The anchored position is the local position's x and y (anchors at the parent's centre).</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	/// <summary>Perspective projection of the camera onto Screen.width x Screen.height, origin bottom-left.</summary>
	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint (Camera cam, Vector3 worldPoint) {
			Vector3 v = Quaternion.Inverse(cam.transform.rotation) * (worldPoint - cam.transform.position);
			float pixels = Screen.height / 2f / (float)System.Math.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector2(Screen.width / 2f + v.x / v.z * pixels, Screen.height / 2f + v.y / v.z * pixels);
		}
	}
}
