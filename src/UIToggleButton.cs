using UnityEngine;

/// <summary>
/// The options screen's toggle button: SetState shows the active or inactive image, and a tap
/// turns the state over and sends message to target with the new state.
/// </summary>
public class UIToggleButton : MonoBehaviour {
	public Texture2D activeImage;
	public Texture2D inactiveImage;
	public GameObject target;
	public string message = string.Empty;
	public ButtonToggleState state = ButtonToggleState.ToggleInactive;

	private bool pressed = false;

	void Awake() {
		SetState(state);
	}

	void Update() {
		GUILayer layer = Camera.main.GetComponent("GUILayer") as GUILayer;
		for(int i = 0; i < Input.touches.Length; i++) {
			Touch t = Input.touches[i];
			bool over = layer.HitTest(t.position) == guiTexture;
			if(t.phase == TouchPhase.Began && over) {
				pressed = true;
			} else if(t.phase == TouchPhase.Ended && pressed) {
				pressed = false;
				if(over) {
					SetState(state == ButtonToggleState.ToggleActive ? ButtonToggleState.ToggleInactive : ButtonToggleState.ToggleActive);
					target.SendMessage(message, state);
				}
			}
		}
	}

	public void SetState(ButtonToggleState newState) {
		state = newState;
		guiTexture.texture = (state == ButtonToggleState.ToggleActive) ? activeImage : inactiveImage;
	}
}
