// Stand-in for the Unity engine: textures, GUI elements, cameras, renderers and sound. Nothing is drawn
// or heard: what would be is kept so that the player can show it, and sounds are printed.
namespace UnityEngine {
	public class Texture : Object {
		public string path;
	}

	public class Texture2D : Texture {
	}

	public class AudioClip : Object {
		public string path;
		public float length;
	}

	public class GUIElement : Behaviour {
		public virtual bool HitTest(Vector3 screenPosition) { return false; }
	}

	public class GUITexture : GUIElement {
		public Texture texture;
		public Color color = Color.grey;
		public Rect pixelInset;

		// The screen rectangle: the transform's position in screen fractions, moved by the inset.
		public Rect GetScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public override bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : GUIElement {
		public string text = "";
		public Vector2 pixelOffset;
	}

	public class GUILayer : Behaviour {
		// The front-most enabled GUI texture under the point; the Ignore Raycast layer (2) is passed over.
		public GUIElement HitTest(Vector3 screenPosition) {
			if (!enabled) return null;
			GUIElement hit = null;
			foreach (Object o in Object.FindObjectsOfType(typeof(GUITexture))) {
				GUITexture t = (GUITexture)o;
				if (!t.enabled || t.gameObject.layer == 2 || !t.HitTest(screenPosition)) continue;
				if (hit == null || t.transform.position.z >= hit.transform.position.z) hit = t;
			}
			return hit;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go != null ? go.camera : null;
			}
		}
	}

	public class Material : Object {
		readonly System.Collections.Generic.Dictionary<string, Texture> textures = new System.Collections.Generic.Dictionary<string, Texture>();

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) {
			Texture t;
			return textures.TryGetValue(propertyName, out t) ? t : null;
		}
		internal Material Copy() {
			Material m = new Material { name = name + " (Instance)" };
			foreach (var kv in textures) m.textures[kv.Key] = kv.Value;
			return m;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool instanced;

		// The renderer's own copy of its material, made on first use as in Unity.
		public Material material {
			get {
				if (!instanced) { sharedMaterial = sharedMaterial.Copy(); instanced = true; }
				return sharedMaterial;
			}
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			if (clip == null) return;
			isPlaying = true;
			Engine.Log(string.Format("[sound] {0} at volume {1:0.##}{2}", clip.path, volume, loop ? ", looped" : ""));
		}

		public void Stop() {
			if (isPlaying && clip != null) Engine.Log("[sound stopped] " + clip.path);
			isPlaying = false;
		}
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}
}
