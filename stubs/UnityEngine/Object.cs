// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || !a.Alive, bNull = (object)b == null || !b.Alive;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj) { Engine.KeepOnLoad(obj); }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjectsOfType(type).ToArray(); }
		public static Object FindObjectOfType(Type type) {
			List<Object> all = Engine.FindObjectsOfType(type);
			return all.Count > 0 ? all[0] : null;
		}
		/// <summary>
		/// Gives the bare name; Unity's Object.ToString appends the type name in parentheses, as in
		/// "Main Camera (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> prefabBuilder;
		internal bool keepOnLoad;
		bool isActive = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.Register(this);
		}

		// A prefab asset: not in the scene, made anew by Instantiate.
		internal GameObject(string name, Func<GameObject> builder) {
			this.name = name;
			prefabBuilder = builder;
		}

		public bool active { get { return isActive; } set { isActive = value; } }

		public void SetActiveRecursively(bool state) {
			active = state;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }
		public Component AddComponent(string className) { return AddComponent(Engine.ComponentType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && c.Alive) return c;
			return null;
		}
		public Component GetComponent(string className) {
			foreach (Component c in components) if (c.GetType().Name == className && c.Alive) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type) {
			return components.FindAll(c => type.IsInstanceOfType(c) && c.Alive).ToArray();
		}

		public Component GetComponentInChildren(Type type) {
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.children) {
				if (!child.gameObject.active) continue;
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, value, true, options); }

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name) {
			// Compares the whole name, so "Parent/Child" matches only an object with exactly that
			// name; Unity's Find also follows such paths through the hierarchy.
			foreach (GameObject go in Engine.Objects) if (go.active && go.name == name && go.Alive) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) {
			// A tag that no object carries gives null here, defined or not; Unity throws when the
			// tag is not defined.
			foreach (GameObject go in Engine.Objects) if (go.active && go.tag == tag && go.Alive) return go;
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;

		internal override bool Alive { get { return !destroyed && go != null && !go.destroyed; } }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIText guiText { get { return go.guiText; } }
		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string className) { return go.GetComponent(className); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Coroutine {
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public static void print(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation, as in Unity.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// Parent scale plays no part, since the local offset is only rotated and moved; in
			// Unity a parent's localScale also multiplies the child's offset.
			get { return parentTransform == null ? localPos : parentTransform.rotation * localPos + parentTransform.position; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
