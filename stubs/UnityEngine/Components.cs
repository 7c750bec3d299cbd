// Stand-in for the Unity engine (not Unity's code): the built-in components and assets the scripts
// use. No physics, animation, sound or rendering is simulated: an Animator's state length, an
// AudioClip's length and an AnimationCurve's keys are scene data that the host side sets, and a
// contact is delivered by sending OnCollisionEnter to the object (GameObject.SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera on an object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				foreach (GameObject go in EngineLoop.objects) {
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && c && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		public float length;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		/// <summary>Scene data: the length in seconds of the state being played.</summary>
		public float stateLength = 1;
		public string state;

		public void Play (string stateName, int layer, float normalizedTime) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) { return new AnimatorStateInfo { length = stateLength }; }
	}

	public class AudioClip : Object
	{
		/// <summary>Scene data: the clip's length in seconds.</summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float playedAt = float.NegativeInfinity;

		public void Play () { playedAt = Time.time; }
		/// <summary>True until the clip's length has passed since Play.</summary>
		public bool isPlaying { get { return clip && Time.time - playedAt < clip.length; } }
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public bool isKinematic = true;
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
		public void AddForce (Vector3 force, ForceMode mode) { }
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class Collision { }

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor (string propertyName) { Color c; colors.TryGetValue(propertyName, out c); return c; }
		public void SetColor (string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class MeshRenderer : Renderer
	{
		Material instance;
		/// <summary>Each renderer has its own material instance.</summary>
		public Material material { get { return instance ? instance : (instance = new Material()); } }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;
		public void Stop () { isPlaying = false; }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe (float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Scene data: keys in time order; Evaluate interpolates linearly between them.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate (float time) {
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class Texture : Object { }
	public enum TextureFormat { RGB24 }

	/// <summary>No renderer, so no pixels to read: ReadPixels and Apply do nothing.</summary>
	public class Texture2D : Texture
	{
		public Texture2D (int width, int height, TextureFormat format, bool mipChain) { }
		public void ReadPixels (Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply () { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName, int order) { }
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>The ad service is not here; AlphaPulseUIObject only names its namespace.</summary>
	public static class Advertisement { }
}
