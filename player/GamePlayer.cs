// The player: does the engine's part. It starts the game on a device, runs frames and passes on a
// person's commands (touches, tilt, keyboard text) as typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class GamePlayer {
	int heldFinger = -1;

	// Starts the game's first scene on that device, with PlayerPrefs kept in prefsFile (null: in memory).
	public GamePlayer(iPhoneGeneration device, string prefsFile, string resourcesRoot) {
		Engine.Reset();
		iPhoneSettings.generation = device;
		PlayerPrefs.UseFile(prefsFile);
		Resources.Root = resourcesRoot;
		Scenes.Register();
		Engine.LoadLevelNow(Scenes.FIRST_SCENE);
	}

	// The Resources folder beside src/, found from where the program runs.
	public static string FindResources() {
		for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir)) {
			if (Directory.Exists(Path.Combine(dir, "Resources")) && Directory.Exists(Path.Combine(dir, "src"))) return Path.Combine(dir, "Resources");
		}
		return "Resources";
	}

	static Vector2 ScreenPoint(float fx, float fy) { return new Vector2(Screen.width * fx, Screen.height * fy); }

	void Press(Vector2 at) {
		int finger = Input.Press(at);
		Engine.Frame();
		Input.Release(finger);
		Engine.Frame();
	}

	// Runs one command line; false once the game has quit or the command was quit.
	public bool Do(string line) {
		Engine.Log("> " + line);
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		switch (words[0]) {
		case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
		case "tap": Tap(words[1], words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0.5f); break;
		case "touch": Press(ScreenPoint(0.5f, 0.5f)); break;
		case "swipe": Swipe(arg == "right" ? 1 : -1); break;
		case "hold":
			if (heldFinger < 0) heldFinger = Input.Press(ScreenPoint(0.9f, 0.5f));
			break;
		case "release":
			Input.Release(heldFinger);
			heldFinger = -1;
			Engine.Frame();
			break;
		case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0); break;
		case "type":
			if (!iPhoneKeyboard.Finish(arg)) Engine.Log("no on-screen keyboard is open");
			Engine.Frame();
			break;
		case "send":
			GameObject target = GameObject.Find(words[1]);
			if (target == null) Engine.Log("no object named " + words[1]);
			else target.SendMessage(words[2]);
			break;
		case "load":
			Application.LoadLevel(arg);
			Engine.Frame();
			break;
		case "show": Show(); break;
		case "prefs":
			foreach (var kv in PlayerPrefs.All.OrderBy(kv => kv.Key, StringComparer.Ordinal)) {
				Engine.Log(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			break;
		case "quit": return false;
		default: Engine.Log("unknown command: " + words[0]); break;
		}
		return !Engine.QuitRequested;
	}

	// A GUI control is pressed where it lies on the screen (at fraction fx of its width); an EZ GUI
	// control takes the tap directly.
	void Tap(string name, float fx) {
		GameObject go = GameObject.Find(name);
		if (go != null && go.guiTexture != null) {
			Rect r = go.guiTexture.GetScreenRect();
			Press(new Vector2(r.x + r.width * fx, r.y + r.height * 0.5f));
		} else if (go != null && go.GetComponent<UIButton>() != null) {
			go.GetComponent<UIButton>().Tap();
			Engine.Frame();
		} else {
			Engine.Log("no control named " + name);
		}
	}

	void Swipe(int direction) {
		Vector2 from = ScreenPoint(0.5f - 0.25f * direction, 0.5f);
		int finger = Input.Press(from);
		Engine.Frame();
		for (int i = 1; i <= 5; i++) {
			Input.Move(finger, from + new Vector2(Screen.width * 0.1f * direction * i, 0));
			Engine.Frame();
		}
		Input.Release(finger);
		Engine.Frame();
	}

	static bool Visible(GameObject go) {
		for (Transform t = go.transform; t != null; t = t.parent) if (!t.gameObject.active) return false;
		return true;
	}

	public void Show() {
		foreach (GameObject go in Engine.Objects.ToArray()) {
			if (!Visible(go)) continue;
			GUITexture tex = go.guiTexture;
			if (tex != null && tex.enabled) {
				string extra = go.GetComponent<UISlider>() != null ? " value " + go.GetComponent<UISlider>().value : "";
				Engine.Log("texture " + go.name + ": " + (tex.texture != null ? tex.texture.path : "(none)") + extra);
			}
			if (go.guiText != null && go.guiText.enabled) Engine.Log("text " + go.name + ": " + go.guiText.text);
			SpriteRoot sprite = go.GetComponent<SpriteRoot>();
			if (sprite != null && !sprite.IsHidden()) {
				if (sprite is SpriteText) Engine.Log("sprite text " + go.name + ": " + (sprite as SpriteText).Text.Replace("\n", " / "));
				else if (sprite is UIStateToggleBtn) Engine.Log("control " + go.name + ": " + (sprite as UIStateToggleBtn).StateName);
				else Engine.Log("control " + go.name);
			}
			Renderer mesh = go.renderer;
			if (mesh != null && mesh.enabled && mesh.sharedMaterial.mainTexture != null) Engine.Log("mesh " + go.name + ": " + mesh.sharedMaterial.mainTexture.path);
		}
	}
}
