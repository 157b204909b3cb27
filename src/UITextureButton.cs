using UnityEngine;

/// <summary>
/// A GUITexture button: a touch on it shows touchedImage, and on release it sends message to target
/// and shows normalImage again. Only what the camera's GUILayer hits is pressed, so a button moved
/// to the Ignore Raycast layer takes no taps, nor does any while the pop-up is visible.
/// </summary>
public class UITextureButton : MonoBehaviour {
	public Texture2D normalImage;
	public Texture2D touchedImage;
	public GameObject target;
	public string message = string.Empty;

	private bool pressed = false;

	void Start() {
		if(normalImage) {
			guiTexture.texture = normalImage;
		}
	}

	void Update() {
		Camera cam = Camera.main;
		if(!cam) {
			return;
		}
		// While the pop-up shows, only its own buttons answer.
		if(PopUpManager.GetInstance().IsPopupVisible()) {
			return;
		}
		GUILayer layer = cam.GetComponent("GUILayer") as GUILayer;
		for(int i = 0; i < Input.touches.Length; i++) {
			Touch t = Input.touches[i];
			bool over = layer.HitTest(t.position) == guiTexture;
			if(t.phase == TouchPhase.Began && over) {
				pressed = true;
				if(touchedImage) {
					guiTexture.texture = touchedImage;
				}
			} else if(t.phase == TouchPhase.Ended && pressed) {
				// The message goes first, so an image it sets is the one shown on release.
				if(over) {
					target.SendMessage(message);
				}
				ResetButton();
			}
		}
	}

	public void ResetButton() {
		pressed = false;
		if(normalImage) {
			guiTexture.texture = normalImage;
		}
	}
}
