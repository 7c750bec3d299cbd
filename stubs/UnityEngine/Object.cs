// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and the frame
// loop that calls the scripts. The host side (example, tests) builds a scene in code and calls
// EngineLoop.Advance for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return ReferenceEquals(a ? a : null, b ? b : null); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return base.Equals(o); }
		public override int GetHashCode () { return base.GetHashCode(); }

		/// <summary>Removed at the end of the frame in which t seconds of game time have passed.</summary>
		public static void Destroy (Object obj, float t = 0) {
			// Unity carries out a delayed destruction after the current Update loop and before
			// rendering; here the object is killed only after OnPostRender and the end-of-frame
			// coroutines, so those still see it.
			EngineLoop.pending.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Killing calls no OnDisable or OnDestroy, which Unity does call; the object and its
		/// components only start to read as null.
		/// </summary>
		internal virtual void Kill () { destroyed = true; }

		/// <summary>Copies the original's object with its components and children; references inside the copy point into the copy.</summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Component {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original.gameObject, null, map);
			foreach (Object o in map.Values) {
				for (Type type = o.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(o) as Object;
						if (value != null && map.ContainsKey(value)) f.SetValue(o, map[value]);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in map.Values) {
				Behaviour b = o as Behaviour;
				if (b && b.gameObject.activeInHierarchy) b.Activate();
			}
			return (T)map[original];
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(original.name + (parent ? "" : "(Clone)"));
			map[original] = go;
			go.tag = original.tag;
			go.active = original.active;
			go.components.Clear();
			foreach (Component c in original.components) {
				// MemberwiseClone leaves arrays, lists and other references that are not Objects
				// shared between original and copy, whereas Unity's Instantiate gives the copy its
				// own copies of serialized values.
				Component copy = (Component)c.MemberwiseClone();
				map[c] = copy;
				copy.gameObject = go;
				go.components.Add(copy);
				Behaviour b = copy as Behaviour;
				if (b) b.awoken = b.started = false;
				Transform t = copy as Transform;
				if (t) {
					go.transform = t;
					t.children = new List<Transform>();
					t.parentT = parent;
					if (parent) parent.children.Add(t);
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}

		/// <summary>Calls a script's method of that name, private or not, if it has one.</summary>
		internal bool Call (string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
			return true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws when a tag that is not defined in
		/// the project is set.
		/// </summary>
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; internal set; }

		/// <summary>With typeof(RectTransform) among the components, the object's transform is a RectTransform, as for UI objects.</summary>
		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) < 0 ? new Transform() : new RectTransform();
			transform.gameObject = this;
			this.components.Add(transform);
			EngineLoop.objects.Add(this);
			foreach (Type type in components) {
				if (type != typeof(RectTransform)) AddComponent(type);
			}
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject FindWithTag (string tag) {
			return EngineLoop.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		/// <summary>Creates the component as a scene would hold it (no public array left null), then calls Awake and OnEnable.</summary>
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
			c.gameObject = this;
			components.Add(c);
			Behaviour b = c as Behaviour;
			if (b && activeInHierarchy) b.Activate();
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T && c) return (T)(object)c;
			}
			return default(T);
		}

		public void SetActive (bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Toggle(this, value);
		}

		static void Toggle (GameObject go, bool on) {
			if (!go.active) return;
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (!b) continue;
				if (on) b.Activate();
				else if (b.enabled) b.Call("OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray()) Toggle(child.gameObject, on);
		}

		/// <summary>Sends the message to this object's scripts only, as Unity's SendMessage.</summary>
		public bool SendMessage (string methodName, object value = null) {
			// With no receiver this only returns false, where Unity's SendMessage returns nothing
			// and by default logs an error.
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour && c.Call(methodName, value)) received = true;
			}
			return received;
		}

		public void SendMessageUpwards (string methodName, SendMessageOptions options) {
			bool received = false;
			for (Transform t = transform; t; t = t.parent) {
				if (t.gameObject.SendMessage(methodName)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogWarning("SendMessageUpwards " + methodName + " has no receiver");
		}

		internal override void Kill () {
			base.Kill();
			EngineLoop.objects.Remove(this);
			foreach (Component c in components) c.Kill();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
			if (transform.parent) transform.parent.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		/// <summary>Turning a behaviour on or off on an active object calls its OnEnable or OnDisable.</summary>
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }

		internal void Activate () {
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			if (isEnabled) Call("OnEnable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { StartCoroutine(routine, null); }

		/// <summary>Starts the method of that name as a coroutine that StopCoroutine can stop by name.</summary>
		public void StartCoroutine (string methodName) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
		}

		void StartCoroutine (IEnumerator routine, string routineName) {
			EngineLoop.Routine r = new EngineLoop.Routine { owner = this, body = routine, name = routineName };
			EngineLoop.routines.Add(r);
			r.Step();
		}

		public void StopCoroutine (string methodName) {
			EngineLoop.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	/// <summary>
	/// The host's side of the engine: Advance runs one frame of the given length (Start, Update,
	/// coroutines, OnPostRender on cameras, end-of-frame coroutines, then the destroyed objects are
	/// removed); Clear empties the scene and sets the time and the fog back to 0.
	/// </summary>
	public static class EngineLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, float>> pending = new List<KeyValuePair<Object, float>>();
		static int frame;

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal string name;
			internal float resumeAt;
			internal bool atEndOfFrame;
			internal int steppedFrame;

			internal void Step () {
				steppedFrame = frame;
				atEndOfFrame = false;
				resumeAt = 0;
				if (!body.MoveNext()) {
					routines.Remove(this);
					return;
				}
				WaitForSeconds wait = body.Current as WaitForSeconds;
				if (wait != null) resumeAt = Time.time + wait.seconds;
				atEndOfFrame = body.Current is WaitForEndOfFrame;
			}
		}

		public static void Advance (float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Scripts()) {
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in Scripts()) {
				if (b.started && b.isActiveAndEnabled) b.Call("Update");
			}
			Resume(false);
			foreach (MonoBehaviour b in Scripts()) {
				Camera camera = b.GetComponent<Camera>();
				if (camera && camera.isActiveAndEnabled) b.Call("OnPostRender");
			}
			Resume(true);
			foreach (KeyValuePair<Object, float> p in pending.ToArray()) {
				if (p.Value <= Time.time) {
					pending.Remove(p);
					if (p.Key) p.Key.Kill();
				}
			}
			// Coroutines end here only when their owner is destroyed; deactivating the owner's
			// object does not stop them, whereas Unity stops a script's coroutines when its object
			// is deactivated.
			routines.RemoveAll(r => !r.owner);
		}

		public static void Clear () {
			objects.Clear();
			routines.Clear();
			pending.Clear();
			Time.time = 0;
			RenderSettings.fogDensity = 0;
		}

		static List<MonoBehaviour> Scripts () {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour && c) scripts.Add((MonoBehaviour)c);
				}
			}
			return scripts;
		}

		static void Resume (bool endOfFrame) {
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r) || r.atEndOfFrame != endOfFrame) continue;
				if (endOfFrame || (r.steppedFrame != frame && Time.time >= r.resumeAt)) r.Step();
			}
		}
	}
}
