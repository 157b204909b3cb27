// Stand-in for the Unity engine: the part that runs the game. It keeps the objects, builds scenes and
// prefabs that the player registers, runs frames (30 a second, FixedUpdate every 0.02 s), calls the
// life-cycle methods, messages, Invoke and coroutines, and destroys at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 1f / 30f;
		const float FixedStep = 0.02f;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		class Invocation { public MonoBehaviour target; public MethodInfo method; public float time; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float waitUntil; public int waitFrame; public Coroutine handle; public Coroutine waitFor; }

		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		public static Action<string> Log = Console.WriteLine;
		public static bool QuitRequested;

		public static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, GameObject> prefabAssets = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<MonoBehaviour> pendingAwake;
		static string pendingLevel;
		static int frameCount;
		static float fixedTime;

		// Clears every object, scene, timer and setting: a new start of the game.
		public static void Reset() {
			foreach (GameObject go in Objects.ToArray()) DestroyNow(go);
			Objects.Clear(); behaviours.Clear(); invocations.Clear(); routines.Clear(); toDestroy.Clear();
			Scenes.Clear(); Prefabs.Clear(); prefabAssets.Clear();
			pendingAwake = null; pendingLevel = null; frameCount = 0; fixedTime = 0; QuitRequested = false;
			Time.time = 0; Time.deltaTime = FrameTime;
			Application.loadedLevelName = "";
			Input.Reset();
			iPhoneKeyboard.current = null;
			Resources.Reset();
		}

		internal static void Register(GameObject go) { Objects.Add(go); }

		// Runs build, then calls Awake on every script it made, as a scene load or Instantiate does.
		public static T Build<T>(Func<T> build) {
			List<MonoBehaviour> outer = pendingAwake;
			pendingAwake = new List<MonoBehaviour>();
			T result;
			List<MonoBehaviour> made;
			try {
				result = build();
			} finally {
				made = pendingAwake;
				pendingAwake = outer;
			}
			foreach (MonoBehaviour mb in made) Awake(mb);
			return result;
		}

		internal static Component AddComponent(GameObject go, Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.go = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				behaviours.Add(mb);
				if (pendingAwake != null) pendingAwake.Add(mb);
				else Awake(mb);
			}
			return c;
		}

		static void Awake(MonoBehaviour mb) {
			if (mb.awoken || !mb.Alive) return;
			mb.awoken = true;
			CallLifeCycle(mb, "Awake");
		}

		internal static Type ComponentType(string className) {
			Type found;
			if (componentTypes.TryGetValue(className, out found)) return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types) {
					if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t)) found = t;
				}
			}
			if (found == null) throw new ArgumentException("Can't add component because class '" + className + "' doesn't exist!");
			componentTypes[className] = found;
			return found;
		}

		// The method that a message or life-cycle call reaches: the most derived declaration of that
		// name, private ones and base classes' private ones included.
		static MethodInfo FindMethod(Type type, string name) {
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(Members)) {
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		static void Call(MonoBehaviour target, MethodInfo method, object value, bool hasValue) {
			ParameterInfo[] ps = method.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1) {
				if (hasValue && value != null) args[0] = value;
				else if (ps[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(ps[0].ParameterType);
			}
			try {
				object result = method.Invoke(target, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(target, routine);
			} catch (TargetInvocationException e) {
				Log("Exception in " + target.GetType().Name + "." + method.Name + ": " + e.InnerException);
			}
		}

		static void CallLifeCycle(MonoBehaviour mb, string name) {
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m != null) Call(mb, m, null, false);
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options) {
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.Alive) continue;
				MethodInfo m = FindMethod(mb.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Call(mb, m, value, hasValue);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// The options argument is ignored, so a missing receiver is never logged, whereas Unity
		/// reports an error when RequireReceiver is given and nothing takes the message.
		/// </summary>
		internal static void BroadcastMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options) {
			SendMessage(go, methodName, value, hasValue, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.active) BroadcastMessage(child.gameObject, methodName, value, hasValue, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Invoke(MonoBehaviour target, string methodName, float delay) {
			MethodInfo m = FindMethod(target.GetType(), methodName);
			if (m == null) {
				Log("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			invocations.Add(new Invocation { target = target, method = m, time = Time.time + delay });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Routine r = new Routine { owner = owner, handle = new Coroutine() };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		// Runs a coroutine to its next yield and records what it waits for.
		static void Step(Routine r) {
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Log("Exception in coroutine of " + r.owner.GetType().Name + ": " + e);
					more = false;
					r.stack.Clear();
					break;
				}
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { r.stack.Push(nested); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				r.waitUntil = w != null ? Time.time + w.seconds : 0;
				r.waitFrame = frameCount + 1;
				r.waitFor = y as Coroutine;
				return;
			}
			r.handle.done = true;
			routines.Remove(r);
		}

		public static void Destroy(Object obj) {
			if ((object)obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		internal static void KeepOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.keepOnLoad = true;
		}

		static void DestroyNow(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				Objects.Remove(go);
				behaviours.RemoveAll(b => b.go == go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				comp.destroyed = true;
				comp.go.components.Remove(comp);
				behaviours.Remove(comp as MonoBehaviour);
			}
		}

		internal static Object Instantiate(Object original) {
			GameObject asset = original as GameObject;
			// Unity clones any object, scene objects and components included; this throws for
			// anything not built from a registered prefab.
			if (asset == null || asset.prefabBuilder == null) throw new NotSupportedException("the stand-in instantiates prefabs only");
			GameObject clone = Build(asset.prefabBuilder);
			clone.name = asset.name + "(Clone)";
			return clone;
		}

		internal static GameObject PrefabAsset(string path) {
			GameObject asset;
			if (prefabAssets.TryGetValue(path, out asset)) return asset;
			Func<GameObject> builder;
			if (!Prefabs.TryGetValue(path, out builder)) return null;
			int slash = path.LastIndexOf('/');
			asset = new GameObject(path.Substring(slash + 1), builder);
			prefabAssets[path] = asset;
			return asset;
		}

		internal static List<Object> FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Objects) {
				if (!go.active || !go.Alive) continue;
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && c.Alive) found.Add(c);
			}
			return found;
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// Destroys every object that is not kept on load and builds the named scene.
		public static void LoadLevelNow(string name) {
			Action build;
			if (!Scenes.TryGetValue(name, out build)) {
				Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in Objects.ToArray()) {
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
			}
			invocations.RemoveAll(i => !i.target.Alive);
			routines.RemoveAll(r => !r.owner.Alive);
			Application.loadedLevelName = name;
			Log("[scene] " + name);
			Build(() => { build(); return 0; });
		}

		static bool Runs(MonoBehaviour mb) { return mb.Alive && mb.go.active; }

		static void RunStarts() {
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (!mb.started && mb.awoken && Runs(mb) && mb.enabled) {
					mb.started = true;
					CallLifeCycle(mb, "Start");
				}
			}
		}

		static void RunAll(string name) {
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (mb.started && Runs(mb) && mb.enabled) CallLifeCycle(mb, name);
			}
		}

		// One frame of game time.
		public static void Frame() {
			frameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Input.NextFrame();
			RunStarts();
			while (fixedTime + FixedStep <= Time.time + 1e-5f) {
				fixedTime += FixedStep;
				// Time.time keeps the frame's time during these steps, unlike Unity, which gives
				// the fixed step's time inside FixedUpdate.
				Time.deltaTime = FixedStep;
				RunAll("FixedUpdate");
			}
			Time.deltaTime = FrameTime;
			RunStarts();
			RunAll("Update");
			RunInvocations();
			RunRoutines();
			RunAll("LateUpdate");
			foreach (Object obj in toDestroy.ToArray()) DestroyNow(obj);
			toDestroy.Clear();
			invocations.RemoveAll(i => !i.target.Alive);
			routines.RemoveAll(r => !r.owner.Alive);
			PlayerPrefs.SaveIfChanged();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		static void RunInvocations() {
			while (true) {
				Invocation next = null;
				foreach (Invocation i in invocations) {
					if (i.time <= Time.time + 1e-5f && (next == null || i.time < next.time)) next = i;
				}
				if (next == null) return;
				invocations.Remove(next);
				if (next.target.Alive) Call(next.target, next.method, null, false);
			}
		}

		static void RunRoutines() {
			foreach (Routine r in routines.ToArray()) {
				if (!routines.Contains(r) || r.waitFrame > frameCount) continue;
				if (!r.owner.Alive || !r.owner.go.active) { routines.Remove(r); continue; }
				if (r.waitUntil > Time.time + 1e-5f) continue;
				if (r.waitFor != null && !r.waitFor.done) continue;
				Step(r);
			}
		}

		// Runs frames for the given seconds of game time; stops early once the game has quit.
		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}
	}
}
