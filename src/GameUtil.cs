using System.Collections.Generic;
using UnityEngine;

public class GameUtil {
	// GUI elements already laid out, so that a persistent one is not scaled again in the next scene.
	private static List<Object> adjusted = new List<Object>();

	/// <summary>
	/// Lays the 480 x 320 design of each GUITexture out on the real screen with CONST's factors.
	/// </summary>
	public static void AdjustGUITexture(Object[] objs) {
		adjusted.RemoveAll(o => o == null);
		foreach(Object obj in objs) {
			GUITexture tex = obj as GUITexture;
			if(tex == null || adjusted.Contains(tex)) continue;
			adjusted.Add(tex);
			Rect r = tex.pixelInset;
			tex.pixelInset = new Rect(r.x * CONST.WIDTH_FACTOR, r.y * CONST.HEIGHT_FACTOR, r.width * CONST.WIDTH_FACTOR, r.height * CONST.HEIGHT_FACTOR);
		}
	}

	public static void AdjustGUIText(Object[] objs) {
		foreach(Object obj in objs) {
			GUIText text = obj as GUIText;
			if(text == null || adjusted.Contains(text)) continue;
			adjusted.Add(text);
			text.pixelOffset = new Vector2(text.pixelOffset.x * CONST.WIDTH_FACTOR, text.pixelOffset.y * CONST.HEIGHT_FACTOR);
		}
	}

	/// <summary>
	/// The first object of that name below parent, at any depth; null if there is none.
	/// </summary>
	public static GameObject FindChildByName(GameObject parent, string name) {
		foreach(Transform child in parent.transform) {
			if(child.name == name) return child.gameObject;
			GameObject found = FindChildByName(child.gameObject, name);
			if(found != null) return found;
		}
		return null;
	}

	/// <summary>
	/// Minutes and whole seconds, e.g. 75.6 gives "1:15"; below zero shows "0:00".
	/// </summary>
	public static string getFormattedTime(float seconds) {
		int total = (int)Mathf.Max(0, seconds);
		return (total / 60) + ":" + (total % 60).ToString("00");
	}
}
