using UnityEngine;

/// <summary>
/// The letterbox shown over the race intro; DoWideOut takes it away when the race begins.
/// </summary>
public class CinematicUI : MonoBehaviour {
	void DoWideOut() {
		guiTexture.enabled = false;
	}
}
