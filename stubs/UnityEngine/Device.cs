// Stand-in for the Unity engine: the device (screen, touches, tilt, keyboard, model), time, the
// application, PlayerPrefs kept in a file, and Resources loaded from the Resources folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Plain fields that Engine sets each frame, unlike Unity, where these are read-only
		/// properties.
		/// </summary>
		public static float time;
		public static float deltaTime;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 480 by 320, or 1024 by 768 for an iPad generation; Unity reports the real
		/// screen.
		/// </summary>
		public static int width = 480;
		public static int height = 320;
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		/// <summary>
		/// Only logs the link; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log("[open url] " + url); }
		public static void Quit() {
			Engine.Log("[quit]");
			// Only sets the flag that stops Engine.Run, where a Unity player closes the
			// application.
			Engine.QuitRequested = true;
		}
	}

	public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }
	public enum iPhoneKeyboardType { Default, ASCIICapable }

	public static class iPhoneSettings {
		static iPhoneGeneration gen = iPhoneGeneration.iPhone3GS;
		public static bool screenCanDarken = true;
		// This machine has no network for the game.
		public static iPhoneNetworkReachability internetReachability { get { return iPhoneNetworkReachability.NotReachable; } }
		public static string model { get { return gen == iPhoneGeneration.iPad1Gen ? "iPad" : gen.ToString().StartsWith("iPod") ? "iPod touch" : "iPhone"; } }

		// The device's generation; the screen follows it.
		public static iPhoneGeneration generation {
			get { return gen; }
			set {
				gen = value;
				Screen.width = value == iPhoneGeneration.iPad1Gen ? 1024 : 480;
				Screen.height = value == iPhoneGeneration.iPad1Gen ? 768 : 320;
			}
		}
	}

	// The device's genuineness check: this stand-in always refuses.
	public static class iPhoneUtils {
		public static bool isApplicationGenuineAvailable { get { return true; } }
		public static bool isApplicationGenuine { get { return false; } }
	}

	public class iPhoneKeyboard {
		internal static iPhoneKeyboard current;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeRight, autorotateToLandscapeLeft;
		public string text;
		public bool done;

		/// <summary>
		/// The keyboard type is ignored here; Unity opens the device keyboard of that type.
		/// </summary>
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type) {
			current = new iPhoneKeyboard { text = text };
			Engine.Log("[keyboard open] " + text);
			return current;
		}

		// The person finishes the open keyboard with this text; false when none is open.
		public static bool Finish(string text) {
			if (current == null || current.done) return false;
			current.text = text;
			current.done = true;
			return true;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		static readonly List<Touch> live = new List<Touch>();
		static Touch[] frameTouches = new Touch[0];
		static int nextFinger;
		public static Vector3 acceleration;

		public static Touch[] touches { get { return frameTouches; } }
		public static int touchCount { get { return frameTouches.Length; } }

		internal static void Reset() { live.Clear(); frameTouches = new Touch[0]; acceleration = Vector3.zero; }

		// A finger goes down; it is seen as Began on the next frame.
		public static int Press(Vector2 position) {
			live.Add(new Touch { fingerId = nextFinger, position = position, phase = TouchPhase.Began });
			return nextFinger++;
		}

		public static void Move(int finger, Vector2 position) {
			int i = live.FindIndex(t => t.fingerId == finger);
			if (i < 0) return;
			Touch t2 = live[i];
			t2.deltaPosition = position - t2.position;
			t2.position = position;
			if (t2.phase != TouchPhase.Began) t2.phase = TouchPhase.Moved;
			live[i] = t2;
		}

		public static void Release(int finger) {
			int i = live.FindIndex(t => t.fingerId == finger);
			if (i < 0) return;
			Touch t2 = live[i];
			t2.phase = TouchPhase.Ended;
			live[i] = t2;
		}

		internal static void NextFrame() {
			frameTouches = live.ToArray();
			live.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < live.Count; i++) {
				Touch t = live[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				live[i] = t;
			}
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static bool changed;
		static string file;

		// Where the values are kept from one run to the next; null keeps them in memory only.
		public static void UseFile(string path) {
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString(p[2]);
				if (p[1] == "i") values[p[0]] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[1] == "f") values[p[0]] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[p[0]] = v;
			}
		}

		public static void Save() { SaveIfChanged(); }

		internal static void SaveIfChanged() {
			if (!changed || file == null) return;
			changed = false;
			List<string> lines = new List<string>();
			foreach (var kv in values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add(kv.Key + "\t" + type + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(file, lines);
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

		static void Set(string key, object value) { values[key] = value; changed = true; }
		static T Get<T>(string key, T defaultValue) {
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
	}

	// Loads what lies under the Resources folder: a file is found by its path whatever its ending;
	// prefabs come from the player. Null where there is none.
	public static class Resources {
		public static string Root;
		static Dictionary<string, string> files;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] images = { ".png", ".jpg", ".psd", ".tga" };

		internal static void Reset() { files = null; loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type type) {
			GameObject prefab = Engine.PrefabAsset(path);
			if (prefab != null) return type.IsInstanceOfType(prefab) ? prefab : null;
			if (files == null) Index();
			string file;
			if (!files.TryGetValue(path, out file)) return null;
			Object asset;
			if (!loaded.TryGetValue(path, out asset)) {
				bool image = Array.IndexOf(images, Path.GetExtension(file).ToLowerInvariant()) >= 0;
				// Only an empty Texture2D or AudioClip named after the path is made, not the
				// file's contents, while Unity loads the real asset of whatever type it is.
				if (image) asset = new Texture2D { path = path, name = Path.GetFileName(path) };
				else asset = new AudioClip { path = path, name = Path.GetFileName(path) };
				loaded[path] = asset;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static void Index() {
			files = new Dictionary<string, string>();
			if (Root == null || !Directory.Exists(Root)) return;
			foreach (string f in Directory.GetFiles(Root, "*", SearchOption.AllDirectories)) {
				string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
				string ext = Path.GetExtension(rel);
				files[rel.Substring(0, rel.Length - ext.Length)] = f;
			}
		}
	}
}
