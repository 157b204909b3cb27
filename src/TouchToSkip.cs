using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Sends targetMessage to targetListener once, on a touch or on the message Skip, and then removes
/// itself. It also goes once no script on targetListener takes the message: what it skips is over.
/// </summary>
public class TouchToSkip : MonoBehaviour {
	public GameObject targetListener;
	public string targetMessage;

	private bool skipped = false;

	void Update() {
		if(!Array.Exists(targetListener.GetComponents(typeof(MonoBehaviour)), Takes)) {
			Destroy(this);
			return;
		}
		for(int i = 0; i < Input.touchCount; i++) {
			if(Input.touches[i].phase == TouchPhase.Began) {
				Skip();
				return;
			}
		}
	}

	private bool Takes(Component script) {
		return script.GetType().GetMethod(targetMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
	}

	void Skip() {
		if(skipped) {
			return;
		}
		skipped = true;
		targetListener.SendMessage(targetMessage);
		Destroy(this);
	}
}
